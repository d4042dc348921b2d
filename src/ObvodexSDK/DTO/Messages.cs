/*
 * Defines the data-contract message types of a device protocol: button, pen, calibration and
 * card-swipe events, requests and responses for devices, screens, regions and firmware, and
 * descriptions of devices and server instances. Each class exposes private fields through get/set
 * properties. Only the fields marked DataMember are serialized, and under their own field names.
 * Every class also serializes a private `_class` field set to its own type name, so each
 * serialized object carries that name beside its data. Several types nest others: Region holds
 * button, container, line and flag objects, and the connection messages wrap a DeviceEnumeration
 * that lists DeviceEndpoint entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Obvodex.OmniScript.DTO
{
    /// <summary>
    /// Only the DataMember fields id, label and _class reach the wire, with the field names as
    /// member names; the public properties carry no DataMember and are not serialized themselves,
    /// so renaming a private field changes the serialized member name.
    /// </summary>
    [DataContract]
    public class ButtonDown
    {
        /// <summary>
        /// Decimal holds whole numbers exactly, so an integer id such as 7 round-trips as 7 without
        /// floating-point drift; the default is 0 when the member is absent.
        /// </summary>
        [DataMember]
        private Decimal id;
        [DataMember]
        private String label;
        public Decimal Id
        {
            set { this.id = value; }
            get { return id; }
        }
        public String Label
        {
            set { this.label = value; }
            get { return label; }
        }
        /// <summary>
        /// The initializer runs only when code creates the object with new. DataContractSerializer
        /// deserializes without running constructors or field initializers, so after reading a
        /// payload this field holds whatever `_class` the payload had, or null if it had none.
        /// </summary>
        [DataMember]
        private String _class = "ButtonDown";
    }

    /// <summary>
    /// Shares id and label with ButtonDown and ButtonUp but adds two flags; there is no common base
    /// class, so each type repeats the fields. With the default alphabetical member order, id 3,
    /// label "OK" and accept true serialize as
    /// {"_class":"ButtonPress","accept":true,"clear":false,"id":3,"label":"OK"}, because '_' sorts
    /// before lowercase letters.
    /// </summary>
    [DataContract]
    public class ButtonPress
    {
        [DataMember]
        private Decimal id;
        [DataMember]
        private String label;
        /// <summary>
        /// Both flags stay false when the payload omits them, because deserialization leaves
        /// uninitialized bools at their default.
        /// </summary>
        [DataMember]
        private bool clear;
        [DataMember]
        private bool accept;
        public Decimal Id
        {
            set { this.id = value; }
            get { return id; }
        }
        public String Label
        {
            set { this.label = value; }
            get { return label; }
        }
        public bool Clear
        {
            set { this.clear = value; }
            get { return clear; }
        }
        public bool Accept
        {
            set { this.accept = value; }
            get { return accept; }
        }
        [DataMember]
        private String _class = "ButtonPress";
    }

    /// <summary>
    /// Has exactly the same serialized members as ButtonDown, so the `_class` value is the only
    /// thing in the serialized form that tells the two apart.
    /// </summary>
    [DataContract]
    public class ButtonUp
    {
        [DataMember]
        private Decimal id;
        [DataMember]
        private String label;
        public Decimal Id
        {
            set { this.id = value; }
            get { return id; }
        }
        public String Label
        {
            set { this.label = value; }
            get { return label; }
        }
        [DataMember]
        private String _class = "ButtonUp";
    }

    /// <summary>
    /// Pairs a bool state with a calibration point kept as free text; nothing here limits which
    /// strings are accepted.
    /// </summary>
    [DataContract]
    public class CalibrationMode
    {
        [DataMember]
        private bool calibrating;
        [DataMember]
        private String calibrationPoint;
        public bool Calibrating
        {
            set { this.calibrating = value; }
            get { return calibrating; }
        }
        public String CalibrationPoint
        {
            set { this.calibrationPoint = value; }
            get { return calibrationPoint; }
        }
        [DataMember]
        private String _class = "CalibrationMode";
    }

    /// <summary>
    /// Reports one calibration point and whether it is done; Point is plain text, like
    /// CalibrationMode.CalibrationPoint.
    /// </summary>
    [DataContract]
    public class CalibrationUpdate
    {
        [DataMember]
        private String point;
        [DataMember]
        private bool done;
        public String Point
        {
            set { this.point = value; }
            get { return point; }
        }
        public bool Done
        {
            set { this.done = value; }
            get { return done; }
        }
        [DataMember]
        private String _class = "CalibrationUpdate";
    }

    /// <summary>
    /// Carries three tracks, each as a list of numbers with its own error string, plus a format
    /// string. Lists and strings default to null, and a null member is written as JSON null rather
    /// than left out.
    /// </summary>
    [DataContract]
    public class CardSwipe
    {
        [DataMember]
        private String format;
        [DataMember]
        private String trackOneError;
        [DataMember]
        private String trackTwoError;
        [DataMember]
        private String trackThreeError;
        /// <summary>
        /// Each track is a JSON array of numbers, for example [59,49,50] becomes a
        /// List&lt;Decimal&gt; of three elements; no length or range is checked here.
        /// </summary>
        [DataMember]
        private List<Decimal> trackOne;
        [DataMember]
        private List<Decimal> trackTwo;
        [DataMember]
        private List<Decimal> trackThree;
        public String Format
        {
            set { this.format = value; }
            get { return format; }
        }
        public String TrackOneError
        {
            set { this.trackOneError = value; }
            get { return trackOneError; }
        }
        public String TrackTwoError
        {
            set { this.trackTwoError = value; }
            get { return trackTwoError; }
        }
        public String TrackThreeError
        {
            set { this.trackThreeError = value; }
            get { return trackThreeError; }
        }
        public List<Decimal> TrackOne
        {
            set { this.trackOne = value; }
            get { return trackOne; }
        }
        public List<Decimal> TrackTwo
        {
            set { this.trackTwo = value; }
            get { return trackTwo; }
        }
        public List<Decimal> TrackThree
        {
            set { this.trackThree = value; }
            get { return trackThree; }
        }
        [DataMember]
        private String _class = "CardSwipe";
    }

    /// <summary>
    /// Besides cid, carries an inkEnabled flag; RegionContainerFlags has a member with the same
    /// name.
    /// </summary>
    [DataContract]
    public class ClearAllRegionsRequest
    {
        [DataMember]
        private String cid;
        [DataMember]
        private bool inkEnabled;
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        public bool InkEnabled
        {
            set { this.inkEnabled = value; }
            get { return inkEnabled; }
        }
        [DataMember]
        private String _class = "ClearAllRegionsRequest";
    }

    /// <summary>
    /// Serializes only cid and _class; the same cid member also appears on ClearAllRegionsRequest.
    /// </summary>
    [DataContract]
    public class ClearAllRegionsResponse
    {
        [DataMember]
        private String cid;
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        [DataMember]
        private String _class = "ClearAllRegionsResponse";
    }

    /// <summary>
    /// Request with nothing but a cid; it serializes as {"_class":"ClearScreenRequest","cid":...}.
    /// </summary>
    [DataContract]
    public class ClearScreenRequest
    {
        [DataMember]
        private String cid;
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        [DataMember]
        private String _class = "ClearScreenRequest";
    }

    /// <summary>
    /// Same shape as ClearScreenRequest; only the `_class` value differs.
    /// </summary>
    [DataContract]
    public class ClearScreenResponse
    {
        [DataMember]
        private String cid;
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        [DataMember]
        private String _class = "ClearScreenResponse";
    }

    /// <summary>
    /// Wraps a full DeviceEnumeration, so the nested object arrives with its own devices list,
    /// hostName, safe flag and `_class`.
    /// </summary>
    [DataContract]
    public class ConnectionDeviceMembershipChange
    {
        [DataMember]
        private DeviceEnumeration devices;

        public DeviceEnumeration Devices
        {
            set { this.devices = value; }
            get { return devices; }
        }
        [DataMember]
        private String _class = "ConnectionDeviceMembershipChange";
    }

    /// <summary>
    /// serverInfo is typed DeviceEnumeration, the same type ConnectionDeviceMembershipChange uses
    /// for its devices member, so both messages nest an identical structure.
    /// </summary>
    [DataContract]
    public class ConnectionOpen
    {
        [DataMember]
        private DeviceEnumeration serverInfo;

        public DeviceEnumeration ServerInfo
        {
            set { this.serverInfo = value; }
            get { return serverInfo; }
        }
        [DataMember]
        private String _class = "ConnectionOpen";
    }

    [DataContract]
    public class DeviceCloseRequest
    {
        [DataMember]
        private String cid;
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        [DataMember]
        private String _class = "DeviceCloseRequest";
    }

    [DataContract]
    public class DeviceCloseResponse
    {
        [DataMember]
        private String cid;
        [DataMember]
        private String reason;
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        public String Reason
        {
            set { this.reason = value; }
            get { return reason; }
        }
        [DataMember]
        private String _class = "DeviceCloseResponse";
    }

    /// <summary>
    /// Every identifier, including the USB vendor and product ids, is kept as a string, so no
    /// numeric parsing or range check happens during deserialization.
    /// </summary>
    [DataContract]
    public class DeviceEndpoint
    {
        /**
         * UUID that serves as a key to a given device input/output endpoint.
         */
        [DataMember]
        private String uuid;
        /**
         * OS path used to access device.
         */
        [DataMember]
        private String path;
        /**
         * USB vendor identifier.
         */
        [DataMember]
        private String vendorId;
        /**
         * USB product identifer.
         */
        [DataMember]
        private String productId;
        /**
         * USB manufacturer string.
         */
        [DataMember]
        private String manufacturer;
        /**
         * USB product string.
         */
        [DataMember]
        private String product;

        /// <summary>
        /// Each property reads and writes its backing field directly, with no validation or null
        /// handling.
        /// </summary>
        public String Uuid
        {
            set { this.uuid = value; }
            get { return uuid; }
        }

        public String Path
        {
            set { this.path = value; }
            get { return path; }
        }

        public String VendorId
        {
            set { this.vendorId = value; }
            get { return vendorId; }
        }

        public String ProductId
        {
            set { this.productId = value; }
            get { return productId; }
        }

        public String Manufacturer
        {
            set { this.manufacturer = value; }
            get { return manufacturer; }
        }

        public String Product
        {
            set { this.product = value; }
            get { return product; }
        }
        [DataMember]
        private String _class = "DeviceEndpoint";
    }

    /// <summary>
    /// Nests a list of DeviceEndpoint objects. Each element is deserialized with its own `_class`,
    /// and a missing devices member leaves the list null, not empty.
    /// </summary>
    [DataContract]
    public class DeviceEnumeration
    {
        /**
         * List of attached Obvodex devices.
         */
        [DataMember]
        private List<DeviceEndpoint> devices;
        /**
         * IPC host name this device is connected through.
         */
        [DataMember]
        private String hostName;
        /// <summary>
        /// Serialized as a bool; it is false when the payload omits it.
        /// </summary>
        [DataMember]
        private bool safe;

        /// <summary>
        /// Returns the stored list itself, so adding to or removing from it changes what this
        /// object will serialize.
        /// </summary>
        public List<DeviceEndpoint> Devices
        {
            set { this.devices = value; }
            get { return devices; }
        }

        public String HostName
        {
            set { this.hostName = value; }
            get { return hostName; }
        }

        public bool Safe
        {
            set { this.safe = value; }
            get { return safe; }
        }
        [DataMember]
        private String _class = "DeviceEnumeration";
    }

    /// <summary>
    /// Pairs the uuid of a device endpoint with a cid; uuid uses the same member name as
    /// DeviceEndpoint.uuid.
    /// </summary>
    [DataContract]
    public class DeviceOpenRequest
    {
        [DataMember]
        private String uuid;
        [DataMember]
        private String cid;
        public String Uuid
        {
            set { this.uuid = value; }
            get { return uuid; }
        }
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        [DataMember]
        private String _class = "DeviceOpenRequest";
    }

    /// <summary>
    /// device is typed ObvodexDevice, which declares only `_class`, so that is the only member of
    /// the nested object kept after deserialization; any other members in the payload are ignored.
    /// </summary>
    [DataContract]
    public class DeviceOpenResponse
    {
        [DataMember]
        private ObvodexDevice device;
        [DataMember]
        private String cid;
        public ObvodexDevice Device
        {
            set { this.device = value; }
            get { return device; }
        }
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        [DataMember]
        private String _class = "DeviceOpenResponse";
    }

    /// <summary>
    /// All seven display measures are Decimal and default to 0 when absent; nothing here checks
    /// that width or height is positive.
    /// </summary>
    [DataContract]
    public class DisplayInfo
    {
        [DataMember]
        private Decimal width;
        [DataMember]
        private Decimal height;
        [DataMember]
        private Decimal colorDepth;
        [DataMember]
        private Decimal characterWidth;
        [DataMember]
        private Decimal characterHeight;
        [DataMember]
        private Decimal regionCount;
        [DataMember]
        private Decimal captionLength;
        public Decimal Width
        {
            set { this.width = value; }
            get { return width; }
        }
        public Decimal Height
        {
            set { this.height = value; }
            get { return height; }
        }
        public Decimal ColorDepth
        {
            set { this.colorDepth = value; }
            get { return colorDepth; }
        }
        public Decimal CharacterWidth
        {
            set { this.characterWidth = value; }
            get { return characterWidth; }
        }
        public Decimal CharacterHeight
        {
            set { this.characterHeight = value; }
            get { return characterHeight; }
        }
        public Decimal RegionCount
        {
            set { this.regionCount = value; }
            get { return regionCount; }
        }
        public Decimal CaptionLength
        {
            set { this.captionLength = value; }
            get { return captionLength; }
        }
        [DataMember]
        private String _class = "DisplayInfo";
    }

    /// <summary>
    /// Brightness, contrast, the three color channels and a command value are plain numbers with no
    /// range limits in this type.
    /// </summary>
    [DataContract]
    public class DisplaySettings
    {
        [DataMember]
        private Decimal brightness;
        [DataMember]
        private Decimal contrast;
        [DataMember]
        private Decimal red;
        [DataMember]
        private Decimal green;
        [DataMember]
        private Decimal blue;
        [DataMember]
        private Decimal command;
        public Decimal Brightness
        {
            set { this.brightness = value; }
            get { return brightness; }
        }
        public Decimal Contrast
        {
            set { this.contrast = value; }
            get { return contrast; }
        }
        public Decimal Red
        {
            set { this.red = value; }
            get { return red; }
        }
        public Decimal Green
        {
            set { this.green = value; }
            get { return green; }
        }
        public Decimal Blue
        {
            set { this.blue = value; }
            get { return blue; }
        }
        public Decimal Command
        {
            set { this.command = value; }
            get { return command; }
        }
        [DataMember]
        private String _class = "DisplaySettings";
    }

    /// <summary>
    /// Serializes only a uuid and `_class`.
    /// </summary>
    [DataContract]
    public class Enumerate
    {
        [DataMember]
        private String uuid;
        public String Uuid
        {
            set { this.uuid = value; }
            get { return uuid; }
        }
        [DataMember]
        private String _class = "Enumerate";
    }

    /// <summary>
    /// percent is a Decimal, so fractional progress such as 12.5 survives deserialization, and
    /// nothing limits it to 0 through 100.
    /// </summary>
    [DataContract]
    public class FirmwareUpdateNotice
    {
        [DataMember]
        private Decimal percent;
        [DataMember]
        private String cid;
        public Decimal Percent
        {
            set { this.percent = value; }
            get { return percent; }
        }
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        [DataMember]
        private String _class = "FirmwareUpdateNotice";
    }

    /// <summary>
    /// The update payload travels as one string beside the cid; this type does not parse or check
    /// its content.
    /// </summary>
    [DataContract]
    public class FirmwareUpdateRequest
    {
        [DataMember]
        private String update;
        [DataMember]
        private String cid;
        public String Update
        {
            set { this.update = value; }
            get { return update; }
        }
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        [DataMember]
        private String _class = "FirmwareUpdateRequest";
    }

    /// <summary>
    /// Serializes only cid and `_class`.
    /// </summary>
    [DataContract]
    public class FirmwareUpdateResponse
    {
        [DataMember]
        private String cid;
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        [DataMember]
        private String _class = "FirmwareUpdateResponse";
    }

    /// <summary>
    /// Three numeric parts; KernelVersion has exactly the same members, so `_class` is what
    /// distinguishes them when serialized.
    /// </summary>
    [DataContract]
    public class FirmwareVersion
    {
        [DataMember]
        private Decimal major;
        [DataMember]
        private Decimal minor;
        [DataMember]
        private Decimal release;
        public Decimal Major
        {
            set { this.major = value; }
            get { return major; }
        }
        public Decimal Minor
        {
            set { this.minor = value; }
            get { return minor; }
        }
        public Decimal Release
        {
            set { this.release = value; }
            get { return release; }
        }
        [DataMember]
        private String _class = "FirmwareVersion";
    }

    /// <summary>
    /// Has no data of its own, so it serializes as {"_class":"ForceRecalibrate"}.
    /// </summary>
    [DataContract]
    public class ForceRecalibrate
    {
        [DataMember]
        private String _class = "ForceRecalibrate";
    }

    /// <summary>
    /// Describes a server instance: device names, two ports and a host name.
    /// </summary>
    [DataContract]
    public class Instance
    {
        /**
         * List of connected devices.
         */
        [DataMember]
        private List<String> devices;
        /**
         * Standard/insecure socket port.
         */
        [DataMember]
        private Decimal socketPort;
        /**
         * SSL-enabled socket port.
         */
        [DataMember]
        private Decimal sslSocketPort;
        /**
         * IPC host name.
         */
        [DataMember]
        private String hostName;

        /// <summary>
        /// Holds plain strings, unlike DeviceEnumeration.Devices, which holds DeviceEndpoint
        /// objects.
        /// </summary>
        public List<String> Devices
        {
            set { this.devices = value; }
            get { return devices; }
        }

        /// <summary>
        /// Ports are Decimal, so a value such as 8080 round-trips exactly, but nothing keeps it
        /// within 0 to 65535.
        /// </summary>
        public Decimal SocketPort
        {
            set { this.socketPort = value; }
            get { return socketPort; }
        }

        public Decimal SslSocketPort
        {
            set { this.sslSocketPort = value; }
            get { return sslSocketPort; }
        }

        public String HostName
        {
            set { this.hostName = value; }
            get { return hostName; }
        }
        [DataMember]
        private String _class = "Instance";
    }

    /// <summary>
    /// Carries only the host name, the same member name used by Instance and DeviceEnumeration.
    /// </summary>
    [DataContract]
    public class InstanceShutdown
    {
        [DataMember]
        private String hostName;

        public String HostName
        {
            set { this.hostName = value; }
            get { return hostName; }
        }
        [DataMember]
        private String _class = "InstanceShutdown";
    }

    /// <summary>
    /// Same fields as FirmwareVersion, kept as a separate type with its own `_class`.
    /// </summary>
    [DataContract]
    public class KernelVersion
    {
        [DataMember]
        private Decimal major;
        [DataMember]
        private Decimal minor;
        [DataMember]
        private Decimal release;
        public Decimal Major
        {
            set { this.major = value; }
            get { return major; }
        }
        public Decimal Minor
        {
            set { this.minor = value; }
            get { return minor; }
        }
        public Decimal Release
        {
            set { this.release = value; }
            get { return release; }
        }
        [DataMember]
        private String _class = "KernelVersion";
    }

    /// <summary>
    /// Declares no members except `_class`, so it is serialized as {"_class":"ObvodexDevice"}.
    /// </summary>
    [DataContract]
    public class ObvodexDevice
    {
        [DataMember]
        private String _class = "ObvodexDevice";
    }

    /// <summary>
    /// Three modes as free strings plus a nested SupportedOperatingModes, which itself serializes
    /// only its `_class`.
    /// </summary>
    [DataContract]
    public class OperatingMode
    {
        [DataMember]
        private SupportedOperatingModes supportedModes;
        [DataMember]
        private String acquisitionMode;
        [DataMember]
        private String touchMode;
        [DataMember]
        private String penMode;
        public SupportedOperatingModes SupportedModes
        {
            set { this.supportedModes = value; }
            get { return supportedModes; }
        }
        public String AcquisitionMode
        {
            set { this.acquisitionMode = value; }
            get { return acquisitionMode; }
        }
        public String TouchMode
        {
            set { this.touchMode = value; }
            get { return touchMode; }
        }
        public String PenMode
        {
            set { this.penMode = value; }
            get { return penMode; }
        }
        [DataMember]
        private String _class = "OperatingMode";
    }

    /// <summary>
    /// PenDown, PenMove and PenUp share the same x, y and time members and differ only in `_class`.
    /// </summary>
    [DataContract]
    public class PenDown
    {
        [DataMember]
        private Decimal x;
        [DataMember]
        private Decimal y;
        [DataMember]
        private Decimal time;
        public Decimal X
        {
            set { this.x = value; }
            get { return x; }
        }
        public Decimal Y
        {
            set { this.y = value; }
            get { return y; }
        }
        public Decimal Time
        {
            set { this.time = value; }
            get { return time; }
        }
        [DataMember]
        private String _class = "PenDown";
    }

    [DataContract]
    public class PenMove
    {
        /// <summary>
        /// Coordinates and time are Decimal, so fractional positions such as 10.5 are kept exactly.
        /// </summary>
        [DataMember]
        private Decimal x;
        [DataMember]
        private Decimal y;
        [DataMember]
        private Decimal time;
        public Decimal X
        {
            set { this.x = value; }
            get { return x; }
        }
        public Decimal Y
        {
            set { this.y = value; }
            get { return y; }
        }
        public Decimal Time
        {
            set { this.time = value; }
            get { return time; }
        }
        [DataMember]
        private String _class = "PenMove";
    }

    /// <summary>
    /// DataContractJsonSerializer writes a Dictionary as an array of Key/Value objects, not as a
    /// JSON object, so options {"width":"2"} serialize as [{"Key":"width","Value":"2"}], and the
    /// reader must use that shape.
    /// </summary>
    [DataContract]
    public class PenStyle
    {
        [DataMember]
        private String renderFunction;
        [DataMember]
        private Dictionary<String, String> options;
        /**
         * Render function to use.
         */
        public String RenderFunction
        {
            set { this.renderFunction = value; }
            get { return renderFunction; }
        }
        /**
         * Map of current options to set.
         */
        public Dictionary<String, String> Options
        {
            set { this.options = value; }
            get { return options; }
        }
        [DataMember]
        private String _class = "PenStyle";
    }
    
    /// <summary>
    /// Same members as PenDown and PenMove; only `_class` differs.
    /// </summary>
    [DataContract]
    public class PenUp
    {
        [DataMember]
        private Decimal x;
        [DataMember]
        private Decimal y;
        [DataMember]
        private Decimal time;
        public Decimal X
        {
            set { this.x = value; }
            get { return x; }
        }
        public Decimal Y
        {
            set { this.y = value; }
            get { return y; }
        }
        public Decimal Time
        {
            set { this.time = value; }
            get { return time; }
        }
        [DataMember]
        private String _class = "PenUp";
    }

    /// <summary>
    /// Places a bitmap at x, y; data is one string and bitDepth a number, and neither is decoded or
    /// checked in this type.
    /// </summary>
    [DataContract]
    public class PushBitmapRequest
    {
        [DataMember]
        private Decimal x;
        [DataMember]
        private Decimal y;
        [DataMember]
        private String data;
        [DataMember]
        private Decimal bitDepth;
        [DataMember]
        private String cid;
        public Decimal X
        {
            set { this.x = value; }
            get { return x; }
        }
        public Decimal Y
        {
            set { this.y = value; }
            get { return y; }
        }
        public String Data
        {
            set { this.data = value; }
            get { return data; }
        }
        public Decimal BitDepth
        {
            set { this.bitDepth = value; }
            get { return bitDepth; }
        }
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        [DataMember]
        private String _class = "PushBitmapRequest";
    }

    /// <summary>
    /// Serializes only cid and `_class`.
    /// </summary>
    [DataContract]
    public class PushBitmapResponse
    {
        [DataMember]
        private String cid;
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        [DataMember]
        private String _class = "PushBitmapResponse";
    }

    /// <summary>
    /// Selects a preset by its name string along with the cid.
    /// </summary>
    [DataContract]
    public class RecallRegionPresetRequest
    {
        [DataMember]
        private String cid;
        [DataMember]
        private String name;
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        public String Name
        {
            set { this.name = value; }
            get { return name; }
        }
        [DataMember]
        private String _class = "RecallRegionPresetRequest";
    }

    /// <summary>
    /// Serializes only cid and `_class`.
    /// </summary>
    [DataContract]
    public class RecallRegionPresetResponse
    {
        [DataMember]
        private String cid;
        public String Cid
        {
            set { this.cid = value; }
            get { return cid; }
        }
        [DataMember]
        private String _class = "RecallRegionPresetResponse";
    }

    /// <summary>
    /// Combines an id, nested button, container, line and flag objects, two corner points (x1, y1)
    /// and (x2, y2), and two color lists. Nothing here requires x1 ≤ x2 or y1 ≤ y2, and any nested
    /// object left null is written as null.
    /// </summary>
    [DataContract]
    public class Region
    {
        [DataMember]
        private Decimal id;
        [DataMember]
        private RegionButton buttonType;
        [DataMember]
        private RegionContainer containerType;
        [DataMember]
        private RegionLine lineType;
        [DataMember]
        private RegionFlags flags;
        [DataMember]
        private Decimal x1;
        [DataMember]
        private Decimal y1;
        [DataMember]
        private Decimal x2;
        [DataMember]
        private Decimal y2;
        /// <summary>
        /// Colors are lists of numbers with no fixed length, so [255,0,0] and [255,0,0,128] are
        /// both accepted.
        /// </summary>
        [DataMember]
        private List<Decimal> foregroundColor;
        [DataMember]
        private List<Decimal> backgroundColor;
        public Decimal Id
        {
            set { this.id = value; }
            get { return id; }
        }
        public RegionButton ButtonType
        {
            set { this.buttonType = value; }
            get { return buttonType; }
        }
        public RegionContainer ContainerType
        {
            set { this.containerType = value; }
            get { return containerType; }
        }
        public RegionLine LineType
        {
            set { this.lineType = value; }
            get { return lineType; }
        }
        public RegionFlags Flags
        {
            set { this.flags = value; }
            get { return flags; }
        }
        public Decimal X1
        {
            set { this.x1 = value; }
            get { return x1; }
        }
        public Decimal Y1
        {
            set { this.y1 = value; }
            get { return y1; }
        }
        public Decimal X2
        {
            set { this.x2 = value; }
            get { return x2; }
        }
        public Decimal Y2
        {
            set { this.y2 = value; }
            get { return y2; }
        }
        public List<Decimal> ForegroundColor
        {
            set { this.foregroundColor = value; }
            get { return foregroundColor; }
        }
        public List<Decimal> BackgroundColor
        {
            set { this.backgroundColor = value; }
            get { return backgroundColor; }
        }
        [DataMember]
        private String _class = "Region";
    }

    /// <summary>
    /// parentContainer is a plain number; nothing here checks that it matches the id of any Region.
    /// </summary>
    [DataContract]
    public class RegionButton
    {
        [DataMember]
        private Decimal parentContainer;
        [DataMember]
        private RegionButtonFlags flags;
        [DataMember]
        private String caption;
        public Decimal ParentContainer
        {
            set { this.parentContainer = value; }
            get { return parentContainer; }
        }
        public RegionButtonFlags Flags
        {
            set { this.flags = value; }
            get { return flags; }
        }
        public String Caption
        {
            set { this.caption = value; }
            get { return caption; }
        }
        [DataMember]
        private String _class = "RegionButton";
    }

    /// <summary>
    /// Four independent bools, each false when the payload omits it.
    /// </summary>
    [DataContract]
    public class RegionButtonFlags
    {
        [DataMember]
        private bool enabled;
        [DataMember]
        private bool highlightOnSelect;
        [DataMember]
        private bool clearOnSelect;
        [DataMember]
        private bool confirmOnSelect;
        public bool Enabled
        {
            set { this.enabled = value; }
            get { return enabled; }
        }
        public bool HighlightOnSelect
        {
            set { this.highlightOnSelect = value; }
            get { return highlightOnSelect; }
        }
        public bool ClearOnSelect
        {
            set { this.clearOnSelect = value; }
            get { return clearOnSelect; }
        }
        public bool ConfirmOnSelect
        {
            set { this.confirmOnSelect = value; }
            get { return confirmOnSelect; }
        }
        [DataMember]
        private String _class = "RegionButtonFlags";
    }

    /// <summary>
    /// Wraps only a RegionContainerFlags object, so ink settings are nested one level below the
    /// container.
    /// </summary>
    [DataContract]
    public class RegionContainer
    {
        [DataMember]
        private RegionContainerFlags flags;
        public RegionContainerFlags Flags
        {
            set { this.flags = value; }
            get { return flags; }
        }
        [DataMember]
        private String _class = "RegionContainer";
    }

    /// <summary>
    /// Its single inkEnabled member defaults to false when absent.
    /// </summary>
    [DataContract]
    public class RegionContainerFlags
    {
        [DataMember]
        private bool inkEnabled;
        public bool InkEnabled
        {
            set { this.inkEnabled = value; }
            get { return inkEnabled; }
        }
        [DataMember]
        private String _class = "RegionContainerFlags";
    }

    /// <summary>
    /// Declares only `_class`, so Region.flags serializes as {"_class":"RegionFlags"}.
    /// </summary>
    [DataContract]
    public class RegionFlags
    {
        [DataMember]
        private String _class = "RegionFlags";
    }

    /// <summary>
    /// Declares only `_class`, so Region.lineType carries no line data beyond the type name.
    /// </summary>
    [DataContract]
    public class RegionLine
    {
        [DataMember]
        private String _class = "RegionLine";
    }

    /// <summary>
    /// Declares only `_class`, so OperatingMode.supportedModes serializes as
    /// {"_class":"SupportedOperatingModes"} and holds no mode list.
    /// </summary>
    [DataContract]
    public class SupportedOperatingModes
    {
        [DataMember]
        private String _class = "SupportedOperatingModes";
    }
}

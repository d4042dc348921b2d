/*
 * A small drawing client. On load it discovers servers and lists them. The server button opens or
 * closes a WebSocket connection to the chosen instance, and the device button sends open or close
 * requests for the chosen device. Every message from the connection arrives through ProcessObject,
 * which switches on the object's type to update labels, fill the device list, or draw pen strokes
 * onto a bitmap shown in the picture box. PenDown, PenMove and PenUp share lastX/lastY, so strokes
 * join only when those events arrive in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using Obvodex.OmniScript;
using Obvodex.OmniScript.DTO;
using System.Drawing.Drawing2D;

namespace ExampleApp
{
    public partial class ExampleForm : Form, IListener
    {
        /// <summary>
        /// Created on each server connect; the device handlers and Close all send through it.
        /// </summary>
        private Connection connection;
        /// <summary>
        /// Set right after Connect is called and cleared only by WebSocketConnectionClosed; it
        /// picks connect or close on the server button.
        /// </summary>
        private bool serverConnected;
        /// <summary>
        /// Changed by DeviceOpenResponse and DeviceCloseResponse, not by the button click.
        /// </summary>
        private bool deviceConnected;
        /// <summary>
        /// Draws into the canvas bitmap; created in ExampleForm_Load, so drawing events before load
        /// have no surface.
        /// </summary>
        private Graphics g;
        /// <summary>
        /// Canvas coordinates of the previous stroke point, already scaled by two.
        /// </summary>
        private float lastX;
        private float lastY;
        private Pen pen = new Pen(Color.Black, 2);
        private Brush clear = new SolidBrush(Color.White);

        public ExampleForm()
        {
            InitializeComponent();
        }

        public void ProcessObject(Object o)
        {
            // Invoke runs the handling on the form's thread, whichever thread the connection calls
            // from, because controls are changed here.
            this.Invoke(new MethodInvoker(() =>
            {
                if (o is WebSocketConnectionOpen)
                {
                    this.serverConnectionLabel.Text = "Connected";
                    this.serverConnectionLabel.ForeColor = Color.Green;
                    this.serverConnectButton.Text = "Disconnect";
                }
                else if (o is WebSocketConnectionClosed)
                {
                    this.serverConnectionLabel.Text = "Disconnected";
                    this.serverConnectionLabel.ForeColor = Color.Red;
                    this.serverConnectButton.Text = "Connect";

                    this.deviceConnectionLabel.Text = "Disconnected";
                    this.deviceConnectionLabel.ForeColor = Color.Red;
                    this.deviceConnectButton.Text = "Connect";
                    

                    // Losing the server also resets device state and clears the list, so the next
                    // ConnectionOpen does not add duplicate entries.
                    deviceSelector.Items.Clear();
                    deviceSelector.Enabled = false;
                    deviceConnectButton.Enabled = false;
                    deviceConnected = false;
                    serverConnected = false;
                }
                else if (o is ConnectionOpen)
                {
                    ConnectionOpen so = (ConnectionOpen)o;
                    foreach (DeviceEndpoint de in so.ServerInfo.Devices)
                    {
                        this.deviceSelector.Items.Add(new DeviceComboItem(de));
                    }
                    // With no devices, the selector and the device button stay disabled.
                    if (this.deviceSelector.Items.Count > 0)
                    {
                        this.deviceSelector.SelectedIndex = 0;
                        this.deviceSelector.Enabled = true;
                        this.deviceConnectButton.Enabled = true;
                    }
                }
                else if (o is DeviceOpenResponse)
                {
                    this.deviceConnected = true;
                    this.deviceConnectionLabel.Text = "Connected";
                    this.deviceConnectionLabel.ForeColor = Color.Green;
                    this.deviceConnectButton.Text = "Disconnect";
                }
                else if (o is DeviceCloseResponse)
                {
                    this.deviceConnected = false;
                    this.deviceConnectionLabel.Text = "Disconnected";
                    this.deviceConnectionLabel.ForeColor = Color.Red;
                    this.deviceConnectButton.Text = "Connect";
                }
                else if (o is PenMove)
                {
                    PenMove pm = (PenMove)o;
                    // scale output stroke
                    float x = (float)pm.X * 2;
                    float y = (float)pm.Y * 2;
                    // Draws from the previous point; Invalidate makes the picture box repaint with
                    // the changed bitmap.
                    this.g.DrawLine(pen, lastX, lastY, x, y);
                    this.deviceCanvas.Invalidate();
                    lastX = x;
                    lastY = y;
                }
                else if (o is PenUp)
                {
                    PenUp pu = (PenUp)o;
                    // scale output stroke
                    float x = (float)pu.X * 2;
                    float y = (float)pu.Y * 2;
                    // Draws the last segment; lastX/lastY stay unchanged because the next PenDown
                    // resets them.
                    this.g.DrawLine(pen, lastX, lastY, x, y);
                    this.deviceCanvas.Invalidate();
                }
                else if (o is PenDown)
                {
                    PenDown pd = (PenDown)o;
                    // scale output stroke
                    lastX = (float)pd.X * 2;
                    lastY = (float)pd.Y * 2;
                }
                else if (o is ButtonPress)
                {
                    // Any button press clears the whole canvas to white.
                    this.g.FillRectangle(clear, 0, 0, this.deviceCanvas.Width, this.deviceCanvas.Height);
                    this.deviceCanvas.Invalidate();
                }
            }));
        }

        private void ServerConnectButton_Click(object sender, EventArgs e)
        {
            if (!serverConnected)
            {
                Instance instance = ((ServerComboItem)serverSelector.SelectedItem).Instance;
                this.connection = new Connection(new Uri("ws://" + instance.HostName + ":" + instance.SocketPort + "/"));
                this.connection.RegisterListener(this);
                this.connection.Connect();
                // A second click now calls Close, while the labels still wait for
                // WebSocketConnectionOpen.
                this.serverConnected = true;
            }
            else
            {
                this.connection.Close();
            }
        }

        private void DeviceConnectButton_Click(object sender, EventArgs e)
        {
            if (!deviceConnected)
            {
                DeviceEndpoint endpoint = ((DeviceComboItem)deviceSelector.SelectedItem).Instance;
                DeviceOpenRequest openRequest = new DeviceOpenRequest();
                openRequest.Uuid = endpoint.Uuid;
                // The UUID picks the device; the labels change only when DeviceOpenResponse
                // arrives.
                this.connection.Send(openRequest);
            }
            else
            {
                DeviceCloseRequest closeRequest = new DeviceCloseRequest();
                // The close request carries no device id.
                this.connection.Send(closeRequest);               
            }
        }

        private void ExampleForm_Load(object sender, EventArgs e)
        {
            // Discovery runs synchronously inside the load handler and returns the instances
            // found.
            List<Instance> list = Discovery.Discover(IPAddress.Parse("239.255.153.240"), 45808, 1000, 5);
            foreach (Instance ep in list)
            {
                this.serverSelector.Items.Add(new ServerComboItem(ep));
            }
            if (list.Count > 0)
            {
                this.serverSelector.SelectedItem = this.serverSelector.Items[0];
                // The server button is enabled only when at least one server was found.
                this.serverConnectButton.Enabled = true;
            }
            else
            {
                this.serverConnectButton.Enabled = false;
            }

            // canvas
            Bitmap bmp = new Bitmap(this.deviceCanvas.Width, this.deviceCanvas.Height);
            this.deviceCanvas.Image = bmp;
            this.g = Graphics.FromImage(bmp);
            g.SmoothingMode = SmoothingMode.AntiAlias;
        }
    }
}

/*
 * Wraps a discovered server instance for the server combo box, keeping it for connecting and
 * showing its host name and device count.
 */
using Obvodex.OmniScript.DTO;

namespace ExampleApp
{
    public class ServerComboItem
    {
        private Instance instance;

        public ServerComboItem(Instance instance)
        {
            this.instance = instance;
        }

        public Instance Instance
        {
            get
            {
                return this.instance;
            }
        }

        public override string ToString()
        {
            return this.instance.HostName + " (" + this.instance.Devices.Count + " devices)";
        }   
    }
}

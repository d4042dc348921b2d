/*
 * Wraps a device endpoint so the device combo box can hold it, keeping the endpoint for opening
 * and showing manufacturer and product.
 */
using Obvodex.OmniScript.DTO;

namespace ExampleApp
{
    public class DeviceComboItem
    {
        private DeviceEndpoint instance;


        public DeviceComboItem(DeviceEndpoint instance)
        {
            this.instance = instance;
        }

        public DeviceEndpoint Instance
        {
            get
            {
                return this.instance;
            }
        }
        public override string ToString()
        {
            // The combo box calls this for the item's display text.
            return this.instance.Manufacturer + " " + this.instance.Product;
        }
    }
}

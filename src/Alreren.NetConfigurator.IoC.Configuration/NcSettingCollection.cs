/*
 * Turns each child of the NcSettings element into an NcSettingElement keyed by its key attribute,
 * with get and replace by position.
 */
using System.Configuration;

namespace Alreren.NetConfigurator.IoC.Configuration
{
    public class NcSettingCollection : ConfigurationElementCollection
    {
        public NcSettingElement this[int index]
        {
            get { return BaseGet(index) as NcSettingElement; }
            set
            {
                // An occupied position is cleared first, so the new element replaces the old one
                // instead of pushing it along.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);

                }
                BaseAdd(index, value);
            }
        }


        protected override ConfigurationElement CreateNewElement()
        {
            return new NcSettingElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((NcSettingElement)element).Key;
        }
    }
}

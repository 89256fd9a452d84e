using System.Configuration;

namespace GalneLor.Utilities
{
    /// <summary>
    /// The "userInfo" section of the program configuration: the users' mail sender entries
    /// (UserElement) as a collection keyed by name, address and default flag.
    /// </summary>
    public class UserInfoSection : ConfigurationSection
    {
        [ConfigurationProperty("users", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(UserElementCollection), AddItemName = "user")]
        public UserElementCollection Users
        {
            get
            {
                return (UserElementCollection)this["users"];
            }
        }
    }

    public class UserElementCollection : ConfigurationElementCollection
    {
        public void Add(UserElement pElement)
        {
            BaseAdd(pElement);
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new UserElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((UserElement)element).Key;
        }
    }
}

using System.Configuration;

namespace GalneLor.Utilities
{
    using System.Configuration;

    public class AOUUserConfig
    {
        #region Method

        public AOUUserConfig()
        { 


        }


        /// <summary>
        /// Writes two sample users into the userInfo section and saves the file. Each call adds the
        /// elements again.
        /// </summary>
        public void Test()
        {
            //Create a new instance of the UserInfoSection section
            var userInfoSection = new UserInfoSection();

            //Get the configuration object
            var configurationObject = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            //if "userInfo" section is not defined - create it now
            if (configurationObject.Sections["userInfo"] == null)
            {
                // ConfigurationUserLevel.None opens the application's own .config file, so the
                // section is stored there, not in a per-user file.
                configurationObject.Sections.Add("userInfo", userInfoSection);
            }
            else
            {
                //else - use the existing section
                userInfoSection = configurationObject.GetSection("userInfo") as UserInfoSection;
            }

            //create a new user element
            var userElement = new UserElement();

            userElement.Anzeigename = "Sample111";
            userElement.Default = false;
            userElement.Email = "Sample.User@company.com";

            //add the user element to the collection of elements
            userInfoSection.Users.Add(userElement);

            //create a new user element
            var userElement1 = new UserElement();

            userElement1.Anzeigename = "Sample222";
            userElement1.Default = true;
            userElement1.Email = "Sample1.User@company.com";

            //Add second element
            userInfoSection.Users.Add(userElement1);

            // Modified mode writes only the sections and elements that changed since the file was
            // opened.
            configurationObject.Save(ConfigurationSaveMode.Modified);

        }
        #endregion Method
    }

    /// <summary>
    /// Configuration element that represents a user inside the userInfo section
    /// </summary>
    public class UserElement : ConfigurationElement
    {
        #region Property

        [UserScopedSetting()]
        [ConfigurationProperty("anzeigename", IsRequired = true)]
        public string Anzeigename
        {
            get
            {
                return (string)this["anzeigename"];
            }
            set
            {
                this["anzeigename"] = value;
            }
        }


        [UserScopedSetting()]
        [ConfigurationProperty("email", IsRequired = true)]
        public string Email
        {
            get
            {
                return (string)this["email"];
            }
            set
            {
                this["email"] = value;
            }
        }


        [UserScopedSetting()]
        [ConfigurationProperty("default", IsRequired = true)]
        public bool Default
        {
            get
            {
                return (bool)this["default"];
            }
            set
            {
                this["default"] = value;
            }
        }

        internal string Key
        {
            get
            {
                return string.Format("{0}|{1}|{2}", Anzeigename, Email, Default);
            }
        }

        #endregion Property
    }
}

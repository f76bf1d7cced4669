namespace StopSleeping.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("StopSleeping.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string M_Exit
        {
            get
            {
                return ResourceManager.GetString("M_Exit", resourceCulture);
            }
        }

        public static string M_Saver
        {
            get
            {
                return ResourceManager.GetString("M_Saver", resourceCulture);
            }
        }

        public static string M_Sleep
        {
            get
            {
                return ResourceManager.GetString("M_Sleep", resourceCulture);
            }
        }

        public static string M_Startup
        {
            get
            {
                return ResourceManager.GetString("M_Startup", resourceCulture);
            }
        }

        public static string Title
        {
            get
            {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }

        public static string W_RUN
        {
            get
            {
                return ResourceManager.GetString("W_RUN", resourceCulture);
            }
        }
    }
}

namespace Talrelor.DALLENOR
{
    using System.Resources;
    using System.Globalization;
    using System.Reflection;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources : DallenorResources
    {
        private const string name = "AutoLoaderResource";
        private static ResourceManager rm = null;
        private static Assembly assy = null;

        public static void Initialize(Assembly a)
        {
            if (rm == null)
            {
                assy = a;
                rm = DallenorResources.Initialize(name, assy);
                AutoLoaderResource.Culture = new CultureInfo(DallenorResources.Culture);
            }
        }

        public static string GetString(string resourceName)
        {
            Initialize(Assembly.GetExecutingAssembly());
            return DallenorResources.GetString(resourceName, name, assy, ref rm);
        }
    }

}

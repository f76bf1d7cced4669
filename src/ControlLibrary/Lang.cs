using System.Globalization;

namespace ControlLibrary
{
    public static class Lang
    {
        // an empty name keeps the current UI culture
        public static CultureInfo SetCultureInfo(string name)
        {
            CultureInfo culture = string.IsNullOrEmpty(name) ? CultureInfo.CurrentUICulture : new CultureInfo(name);
            CultureInfo.CurrentUICulture = culture;
            return culture;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace Utility.Helpers
{
    public static class CultureHelper
    {
        // The first culture is the default.
        private static readonly List<string> ImplementedCultures = new List<string> { "en-US", "fa-IR" };

        /// <summary>
        /// Returns the name when it is implemented, else an implemented culture of the same
        /// language, else the default culture.
        /// </summary>
        public static string GetImplementedCulture(string name)
        {
            if (string.IsNullOrEmpty(name))
                return ImplementedCultures[0];
            var implemented = ImplementedCultures.FirstOrDefault(current => current.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (implemented != null)
                return implemented;
            var language = name.Split('-')[0];
            return ImplementedCultures.FirstOrDefault(current => current.StartsWith(language + "-", StringComparison.OrdinalIgnoreCase)) ?? ImplementedCultures[0];
        }
    }
}

// Stand-in for the product's framework (Welravia.Library.Utils.CLibraryUtils), which cannot be had here.
using System;
using System.Globalization;

namespace Welravia.Library.Utils
{
    public static class CLibraryUtils
    {
        /// <summary>The value as an int; null, DBNull or anything that is not a whole number gives defaultValue.</summary>
        public static int ForceInt(object value, int defaultValue)
        {
            return int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out int result) ? result : defaultValue;
        }
    }
}

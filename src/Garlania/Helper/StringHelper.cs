/*
 * Concatenates any number of strings in order through one StringBuilder; null entries add nothing,
 * and no arguments give an empty string.
 */
using System.Text;

namespace Garlania.Helper
{
    public class StringHelper
    {
        public static string Append(params string[] param)
        {
            StringBuilder builder = new StringBuilder();

            for(int i = 0; i < param.Length; i++)
            {
                builder.Append(param[i]);
            }

            return builder.ToString();
        }
    }
}

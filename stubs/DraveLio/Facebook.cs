// Publisher SDK stand-in: the Facebook channel's code and its sign-in permissions.
using System.Collections.Generic;

namespace DraveLio
{
    public class Facebook
    {
        public static int CHANNEL_CODE = 1;

        private static readonly List<string> permissions = new List<string>();

        public static void AddPermissions(List<string> list)
        {
            foreach (string p in list)
                if (!permissions.Contains(p))
                    permissions.Add(p);
        }
    }
}

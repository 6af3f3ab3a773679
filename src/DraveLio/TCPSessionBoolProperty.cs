/*
 * Bool-valued property: property type 1 with value type 3.
 */
using System;

namespace DraveLio
{
    public class TCPSessionBoolProperty : TCPSessionProperty
    {
        public TCPSessionBoolProperty(string key, bool value) : base(key, String.Empty, 0, 0, value, 1, 3) {}
    }
}

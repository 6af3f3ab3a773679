/*
 * Long-valued property: property type 1 with value type 2.
 */
using System;

namespace DraveLio
{
    public class TCPSessionLongProperty : TCPSessionProperty
    {
        public TCPSessionLongProperty(string key, long value) : base(key, String.Empty, 0, value, false, 1, 2) {}
    }
}

/*
 * Key with no value: property type 0 and value type 0.
 */
using System;

namespace DraveLio
{
    public class TCPSessionKeyOnlyProperty : TCPSessionProperty
    {
        public TCPSessionKeyOnlyProperty(string key) : base(key, String.Empty, 0, 0, false, 0, 0) {}
    }
}

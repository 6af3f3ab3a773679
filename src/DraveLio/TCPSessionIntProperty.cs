/*
 * Int-valued property: property type 1 with value type 1.
 */
using System;

namespace DraveLio
{
    public class TCPSessionIntProperty : TCPSessionProperty
    {
        public TCPSessionIntProperty(string key, int value) : base(key, String.Empty, value, 0, false, 1, 1) {}
    }
}

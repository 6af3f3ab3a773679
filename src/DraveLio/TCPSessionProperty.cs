/*
 * Holds one session property as a key, four value slots and two codes. PropertyType 0 marks a
 * key-only entry; otherwise ValueType 0 to 3 says whether the string, int, long or bool slot
 * carries the value. A property can be built from explicit values, as the typed subclasses do, or
 * from a dictionary. toDictionary writes the same key names back out, in the form
 * TCPSession.Execute sends.
 */
using System;
using System.Collections.Generic;

namespace DraveLio
{
    public class TCPSessionProperty
    {
        private string key;

		private string stringValueProperty;
        private int intValueProperty;
        private long longValueProperty;
        private bool boolValueProperty;

        private int propertyType;
        private int valueType;

        public TCPSessionProperty(string key, string stringValueProperty, int intValueProperty, long longValueProperty, bool boolValueProperty, int propertyType, int valueType)
        {
            this.key = key;

			this.stringValueProperty = stringValueProperty;
            this.intValueProperty = intValueProperty;
            this.longValueProperty = longValueProperty;
            this.boolValueProperty = boolValueProperty;

            this.propertyType = propertyType;
            this.valueType = valueType;
        }

        /// <summary>
        /// Only keys that are present are read, each through ToString and Convert parsing, so
        /// missing keys and a null dictionary leave defaults (null strings, zero numbers, false);
        /// text that does not parse as a number or boolean makes Convert throw.
        /// </summary>
        public TCPSessionProperty(System.Collections.IDictionary dictionary)
        {
            if (dictionary == null)
                return;

            if (dictionary.Contains("Key"))
                key = dictionary["Key"].ToString();

			if (dictionary.Contains("StringValue"))
				stringValueProperty = dictionary["StringValue"].ToString();

            if (dictionary.Contains("IntValue"))
                intValueProperty = Convert.ToInt32(dictionary["IntValue"].ToString());

            if (dictionary.Contains("LongValue"))
                longValueProperty = Convert.ToInt64(dictionary["LongValue"].ToString());

            // A boxed bool turns into "True" or "False" through ToString, which Convert.ToBoolean
            // parses back, so toDictionary output round-trips through this constructor.
            if (dictionary.Contains("BooleanValue"))
                boolValueProperty = Convert.ToBoolean(dictionary["BooleanValue"].ToString());

            if (dictionary.Contains("PropertyType"))
                propertyType = Convert.ToInt32(dictionary["PropertyType"].ToString());

            if (dictionary.Contains("ValueType"))
                valueType = Convert.ToInt32(dictionary["ValueType"].ToString());
        }

        public Dictionary<string, object> toDictionary
        {
            get
            {
                // Key and StringValue are left out when null, while the numeric, bool and code
                // entries are always written; the typed subclasses pass String.Empty for the
                // string slot, so a property with a non-null key produces all seven keys.
                var dic = new Dictionary<string, object>();
                if (key != null)
                    dic.Add("Key", key);
                if (stringValueProperty != null)
                    dic.Add("StringValue", stringValueProperty);
                dic.Add("IntValue", intValueProperty);
                dic.Add("LongValue", longValueProperty);
                dic.Add("BooleanValue", boolValueProperty);
                dic.Add("PropertyType", propertyType);
                dic.Add("ValueType", valueType);
                return dic;
            }
        }

        public override string ToString()
        {
            return "[TCPSessionProperty] Key(" + key +
				"), StringValueProperty(" + stringValueProperty +
                "), IntValueProperty(" + intValueProperty +
                "), LongValueProperty(" + longValueProperty +
                "), BoolValueProperty(" + boolValueProperty +
                "), PropertyType(" + propertyType +
                "), ValueType(" + valueType + ")";
        }

        public string Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

		public string StringValueProperty
		{
			get
			{
				return stringValueProperty;
			}
			set
			{
				stringValueProperty = value;
			}
		}

        public int IntValueProperty
        {
            get
            {
                return intValueProperty;
            }
            set
            {
                intValueProperty = value;
            }
        }

        public long LongValueProperty
        {
            get
            {
                return longValueProperty;
            }
            set
            {
                longValueProperty = value;
            }
        }

        public bool BoolValueProperty
        {
            get
            {
                return boolValueProperty;
            }
            set
            {
                boolValueProperty = value;
            }
        }

        public int PropertyType
        {
            get
            {
                return propertyType;
            }
            set
            {
                propertyType = value;
            }
        }

        public int ValueType
        {
            get
            {
                return valueType;
            }
            set
            {
                valueType = value;
            }
        }
    }
}

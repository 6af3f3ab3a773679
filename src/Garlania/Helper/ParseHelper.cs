/*
 * Converts a string into a value type through the component-model type converter for T. A string
 * the converter rejects, or any conversion error, is logged to the Unity console and thrown to the
 * caller.
 */
using System;
using System.ComponentModel;
using UnityEngine;

namespace Garlania.Helper
{
    public class ParseHelper
    {
        public static T Parse<T>(string str) where T : struct
        {
            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
                if (converter != null && converter.IsValid(str))
                {
                    return (T)converter.ConvertFromString(str);
                }
                else
                {
                    throw new Exception();
                }
            }
            catch(Exception ex)
            {
                Debug.LogError(ex.ToString());
                throw ex;
            }
        }
    }
}

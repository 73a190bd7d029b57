/*
 * Builds an object of type T from one CSV data row by matching header cells to field names through
 * reflection and converting each cell's text with ParseRecordValue. Columns whose header names no
 * field are ignored, and fields without a column keep whatever the parameterless constructor set.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace RalvoRo
{
    public class CsvDeserializer
    {
        public static T Deserialize<T>(CsvRow titleRow, CsvRow dataRow)  where T : class
        {
            Type type = typeof(T);
            // Activator.CreateInstance needs a parameterless constructor on T and throws without
            // one.
            var t = (T)Activator.CreateInstance(type);
            for (int i = 0; i < titleRow.Length; i++)
            {
                var name = titleRow.Columns[i];
                // dataRow must have at least as many cells as titleRow, since both are read at the
                // same index; each Columns access copies the row into a new array.
                var str = dataRow.Columns[i];
                // Only fields are matched, public or private, by exact case-sensitive name; a
                // property with the header's name is not set.
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    field.SetValue(t, ParseRecordValue(field.FieldType, str));
                }
            }
            return t;
        }

        private static readonly Type TYPE_BOOL = typeof(bool);
        private static readonly Type TYPE_BYTE = typeof(byte);
        private static readonly Type TYPE_SHORT = typeof(short);
        private static readonly Type TYPE_INT = typeof(int);
        private static readonly Type TYPE_LONG = typeof(long);
        private static readonly Type TYPE_FLOAT = typeof(float);
        private static readonly Type TYPE_DOUBLE = typeof(double);
        private static readonly Type TYPE_STRING = typeof(string);

        /// <summary>
        /// 因为采用反射机制，所以对有些不存在的字段，会赋值为0，而不是使用默认值
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="recordStr"></param>
        /// <returns></returns>
        private static object ParseRecordValue(Type itemType, string recordStr)
        {
            // Empty or null cells: string fields receive the value unchanged (null or empty), and
            // every other supported type parses "0", so numbers become 0 and bool becomes false.
            if (string.IsNullOrEmpty(recordStr))
            {
                if (itemType == TYPE_STRING)
                {
                    return recordStr;
                }
                recordStr = "0";
            }

            recordStr = recordStr.Trim();
           

            // Bool accepts "true" or "false" in any case, otherwise any integer, with nonzero
            // meaning true: "2" gives true, "0" false, "yes" throws FormatException.
            if (itemType == TYPE_BOOL)
            {
                if(recordStr.ToLower() == "true")
                {
                    return true;
                }else if (recordStr.ToLower() == "false")
                {
                    return false;
                }     
                return int.Parse(recordStr)!=0;
            }
            else if (itemType == TYPE_BYTE)
            {
                return byte.Parse(recordStr);
            }
            else if (itemType == TYPE_SHORT)
            {
                return short.Parse(recordStr);
            }
            else if (itemType == TYPE_INT)
            {
                return int.Parse(recordStr);
            }
            else if (itemType == TYPE_LONG)
            {
                return long.Parse(recordStr);
            }
            else if (itemType == TYPE_FLOAT)
            {
                return float.Parse(recordStr);
            }
            else if (itemType == TYPE_DOUBLE)
            {
                return double.Parse(recordStr);
            }
            else if (itemType == TYPE_STRING)
            {
                return recordStr;
            }
            else
            {
                // Any field type outside the eight listed, such as an enum, aborts the whole row
                // with this exception.
                throw new Exception(string.Format("[CsvDeserializer] unknown record item type: {0}, str: {1}", itemType, recordStr));
            }
        }
    }
}

/*
 * Reflection helpers that list an enum type's defined values and turn them into display strings,
 * preferring DescriptionAttribute text over the member name. The value passed in serves only to
 * give its type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace SyncTimeBRADALIA_Agent.Extentions
{
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum value)
        {
            // Looks up the public field named by ToString and returns its DescriptionAttribute
            // text, or null when the member has none.
            var fi = value.GetType().GetField(value.ToString());
            var attributes = fi.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            return (attributes.Length > 0) ? attributes[0].Description : null;
        }

        public static string ToString(this Enum value, bool useDescription)
        {
            // Falls back to the member name when GetDescription gives null.
            return value.GetDescription() ?? value.ToString();
        }

        internal static void ForEachEnumValue<TEnum>(this TEnum value, Action<Enum> action)
        {
            // Checks at run time that TEnum is an enum, since the generic parameter is
            // unconstrained, and throws ArgumentException otherwise.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException();
            }
            // Enum.GetValues returns values sorted by unsigned magnitude, not in declaration
            // order.
            foreach (var item in Enum.GetValues(value.GetType()))
            {
                action((Enum)item);
            }
        }

        public static IEnumerable<Enum> GetEnumValues(this Enum value)
        {
            foreach (var item in Enum.GetValues(value.GetType()))
            {
                yield return (Enum)item;
            }
        }

        public static void ForEachEnumValue(this Enum value, Action<Enum> action)
        {
            // Uses IEnumerableExtensions.ForEach over the lazy sequence from GetEnumValues.
            value.GetEnumValues().ForEach(x => action(x));
        }

        public static string[] GetNames(this Enum value, bool useDescription)
        {
            var names = new List<string>();
            value.ForEachEnumValue(a => names.Add(a.ToString(useDescription)));
            return names.ToArray();
        }

        public static KeyValuePair<Enum, string>[] GetEnumValueNamePairs(this Enum value, bool useDescription)
        {
            var items = new List<KeyValuePair<Enum, string>>();
            value.ForEachEnumValue(a => items.Add(new KeyValuePair<Enum, string>(a, a.ToString(useDescription))));
            return items.ToArray();
        }

        public static KeyValuePair<Enum, string>[] GetEnumValueNamePairs<TEnum>(this TEnum value, bool useDescription)
        {
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException();
            }
            var items = new List<KeyValuePair<Enum, string>>();
            // Here value is an unconstrained TEnum, so this call binds to the generic
            // ForEachEnumValue<TEnum>, not to the Enum overload.
            value.ForEachEnumValue(a => items.Add(new KeyValuePair<Enum, string>(a, a.ToString(useDescription))));
            return items.ToArray();
        }
    }
}

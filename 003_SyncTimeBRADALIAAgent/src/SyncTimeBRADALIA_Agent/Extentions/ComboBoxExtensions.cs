/*
 * Fills a ComboBox from an enum's values or from any list and binds its SelectedValue both ways to
 * a member of a BindingSource; two helpers move the selection by one item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SyncTimeBRADALIA_Agent.Extentions
{
    public static class ComboBoxExtensions
    {
        private const string BindingPropertyName = "SelectedValue";
        public static void BindToEnum<TEnum>(this ComboBox comboBox, BindingSource bindingSource, string dataMember)
        {

            // default(TEnum) only supplies the type: for DayOfWeek the items are seven pairs, each
            // keyed by the value and shown by its description or name.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException();
            }
            var items = default(TEnum).GetEnumValueNamePairs(true);

            comboBox.BindToList(items, "Key", "Value", bindingSource, dataMember);

        }

        public static void BindToList(this ComboBox comboBox, IEnumerable items, string valueMember, string displayMember, BindingSource bindingSource, string dataMember)
        {
            comboBox.BindToList(items.Cast<object>().ToList(), valueMember, displayMember, bindingSource, dataMember);
        }

        public static void BindToList(this ComboBox comboBox, IList items, string valueMember, string displayMember, BindingSource bindingSource, string dataMember)
        {
            // Clearing first drops the old SelectedValue binding, so a repeated call does not add
            // a second binding for the same property, which DataBindings.Add rejects.
            comboBox.ClearBindToList();
            comboBox.DataSource = items;
            comboBox.ValueMember = valueMember;
            comboBox.DisplayMember = displayMember;

            // OnPropertyChanged writes the chosen value to the source on every selection change,
            // not only on validation; formatting is off.
            comboBox.DataBindings.Add(BindingPropertyName, bindingSource, dataMember, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        public static void ClearBindToList(this ComboBox comboBox)
        {
            RemoveBinding(comboBox);

            comboBox.DataSource = null;
            comboBox.ValueMember = null;
            comboBox.DisplayMember = null;
        }

        private static void RemoveBinding(ComboBox comboBox)
        {
            // Removes SelectedValue bindings and leaves bindings on other properties in place.
            for (var i = 0; i < comboBox.DataBindings.Count; i++)
            {
                if (comboBox.DataBindings[i].PropertyName == BindingPropertyName)
                {
                    comboBox.DataBindings.RemoveAt(i);
                }
            }
        }

        public static bool SelectPreviousItem(this ComboBox comboBox)
        {
            // Returns false at the first item or when nothing is selected (-1).
            if (comboBox.SelectedIndex > 0)
            {
                comboBox.SelectedIndex--;
                return true;
            }
            return false;
        }

        public static bool SelectNextItem(this ComboBox comboBox)
        {
            // With no selection (-1) and at least one item this selects index 0; with an empty
            // list Count - 1 is -1, so it returns false.
            if (comboBox.SelectedIndex < (comboBox.Items.Count - 1))
            {
                comboBox.SelectedIndex++;
                return true;
            }
            return false;
        }
    }
}

/*
 * Provides the view-model side of an auto-complete box. It keeps a source list, narrows it into
 * FilteredList whenever Text changes, and opens the drop-down only when something matches. Filter
 * turns each item into the string that is searched, and that string is also the text shown once an
 * item is picked. Text and SelectedItem feed each other: typing clears the selection, and choosing
 * an item writes its filter string straight into the text field without filtering again. With
 * FilterWithLetter on, the search string also gets a letter for each of its characters, so
 * initials can find an item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;

namespace QuavoTor.View.Controls
{
    public class AutoCompleteModel<T> : ObservableObject where T:class
    {
        /// <summary>
        /// Signature of the OnSelectedItemChanged handlers; they also receive null whenever typing
        /// clears the selection.
        /// </summary>
        public delegate void SelectedChanged(T ChangedItem);

        public event SelectedChanged OnSelectedItemChanged;

        /// <summary>
        /// Maps an item to the text that is searched and displayed; a null result is searched as
        /// empty and puts a null Text in place when that item is selected.
        /// </summary>
        public Func<T, string> Filter { get; set; }

        public bool FilterWithLetter { get; set; }
        public AutoCompleteModel(Func<T,string> filter)
        {
            Filter = filter;
        }

        private List<T> _sourceItems;

        /// <summary>
        /// Assigning a new source also shows it unfiltered, because FilteredList is set to the very
        /// same list instance.
        /// </summary>
        public List<T> SourceItems
        {
            get { return _sourceItems; }
            set
            {
                Set(()=>SourceItems,ref _sourceItems,value);
                FilteredList = value;
            }
        }

        private bool _isOpen;

        
        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                Set(()=>IsOpen,ref _isOpen,value);
            }
        }

        private string _text;

        public string Text
        {
            get { return _text; }
            set
            {
                Set(()=>Text,ref _text,value);
                // Set raises PropertyChanged only on a real change, but the filtering below runs
                // on every assignment, even of the same text.
                OnTextChanged(value);
            }
        }

       

        private List<T> _filteredList;

        public List<T> FilteredList
        {
            get { return _filteredList; }
            set
            {
                
                Set(()=>FilteredList,ref _filteredList,value);
            }
        }

        private T _selectedItem;

        public T SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                Set(()=>SelectedItem, ref _selectedItem, value);
                // This runs on every assignment, including null and the item already selected, so
                // the handlers can see repeats.
                OnSelectedChanged(value);
            }
        }

        /// <summary>
        /// Rebuilds FilteredList from all of SourceItems with a case-insensitive substring test;
        /// for example, text "ab" keeps an item whose filter string is "Cab", because "cab"
        /// contains "ab".
        /// </summary>
        void OnTextChanged(string value)
        {
            // A new text invalidates any earlier pick; this fires OnSelectedItemChanged with null,
            // and because the value is null it leaves Text alone.
            SelectedItem = null;
            List<T> temp = new List<T>();
            SourceItems.ForEach(c=>
            {
                // An item whose Filter result is null is searched as an empty string.
                string t = Filter?.Invoke(c)?.ToLower() ?? string.Empty;
                if (FilterWithLetter)
                {
                    // GetFirstLetter returns upper case, so it is lowered to match; two characters
                    // mapped to Z and S make t end in "zs", and typing "zs" then matches.
                    t += GetFirstLetter(t).ToLower();
                }
                if (t.Contains(value.ToLower()))
                    temp.Add(c);
            });
            FilteredList = temp;
            // The drop-down is open exactly when at least one item matched.
            if (temp.Count > 0)
                IsOpen = true;
            else
                IsOpen = false;
        }

        void OnSelectedChanged(T value)
        {
            if (value != null)
            {
                string t = Filter?.Invoke(value);
                // Writes the field through Set instead of the Text setter so that OnTextChanged
                // does not run, which would clear the selection just made and filter again.
                Set(() => Text, ref _text, t);
            }
            OnSelectedItemChanged?.Invoke(value);
        }

        /// <summary>
        /// Appends one code per character in order; null input gives an empty string.
        /// </summary>
        public static string GetFirstLetter(string paramChinese)
        {
            if (paramChinese == null)
            {
                return string.Empty;
            }
            string strTemp = "";
            int iLen = paramChinese.Length;
            int i = 0;
            for (i = 0; i <= iLen - 1; i++)
            {
                strTemp += GetCharSpellCode(paramChinese.Substring(i, 1));

            }
            return strTemp;
        }

        #region 获取每个汉字对应的英文字母

        /// <summary>
        /// Encodes the character with Encoding.Default. A one-byte result is returned upper-cased;
        /// otherwise the first two bytes form high*256+low, which is matched against letter ranges,
        /// and "?" is returned outside them. For example, bytes 200 and 1 give 51201, which falls
        /// in the "Q" range. No range yields I, U or V.
        /// </summary>
        private static string GetCharSpellCode(string paramChar)
        {
            long iCnchar;
            byte[] ZW = System.Text.Encoding.Default.GetBytes(paramChar);
            //如果是字母，则直接返回
            if (ZW.Length == 1)
            {
                return paramChar.ToUpper();
            }
            else
            {
                int i1 = ZW[0];
                int i2 = ZW[1];
                iCnchar = i1 * 256 + i2;
            }

            #region 因为GB2312编码中的汉字是按照26个字母的顺序排列的，所以也可以直接写成汉字
            if ((iCnchar >= 45217) && (iCnchar <= 45252))
            {
                return "A";
            }
            else if ((iCnchar >= 45253) && (iCnchar <= 45760))
            {
                return "B";
            }
            else if ((iCnchar >= 45761) && (iCnchar <= 46317))
            {
                return "C";
            }
            else if ((iCnchar >= 46318) && (iCnchar <= 46825))
            {
                return "D";
            }
            else if ((iCnchar >= 46826) && (iCnchar <= 47009))
            {
                return "E";
            }
            else if ((iCnchar >= 47010) && (iCnchar <= 47296))
            {
                return "F";
            }
            else if ((iCnchar >= 47297) && (iCnchar <= 47613))
            {
                return "G";
            }
            else if ((iCnchar >= 47614) && (iCnchar <= 48118))
            {
                return "H";
            }
            else if ((iCnchar >= 48119) && (iCnchar <= 49061))
            {
                return "J";
            }
            else if ((iCnchar >= 49062) && (iCnchar <= 49323))
            {
                return "K";
            }
            else if ((iCnchar >= 49324) && (iCnchar <= 49895))
            {
                return "L";
            }
            else if ((iCnchar >= 49896) && (iCnchar <= 50370))
            {
                return "M";
            }
            else if ((iCnchar >= 50371) && (iCnchar <= 50613))
            {
                return "N";
            }
            else if ((iCnchar >= 50614) && (iCnchar <= 50621))
            {
                return "O";
            }
            else if ((iCnchar >= 50622) && (iCnchar <= 50905))
            {
                return "P";
            }
            else if ((iCnchar >= 50906) && (iCnchar <= 51386))
            {
                return "Q";
            }
            else if ((iCnchar >= 51387) && (iCnchar <= 51445))
            {
                return "R";
            }
            else if ((iCnchar >= 51446) && (iCnchar <= 52217))
            {
                return "S";
            }
            else if ((iCnchar >= 52218) && (iCnchar <= 52697))
            {
                return "T";
            }
            else if ((iCnchar >= 52698) && (iCnchar <= 52979))
            {
                return "W";
            }
            else if ((iCnchar >= 52980) && (iCnchar <= 53688))
            {
                return "X";
            }
            else if ((iCnchar >= 53689) && (iCnchar <= 54480))
            {
                return "Y";
            }
            else if ((iCnchar >= 54481) && (iCnchar <= 55289))
            {
                return "Z";
            }
            else
                return ("?");
            #endregion
        }
        #endregion


        /// <summary>
        /// Finds a public property by name ignoring case and returns its value; null info returns
        /// null, and First throws InvalidOperationException when no property matches.
        /// </summary>
        public static object GetPropertyValue(object info, string field)
        {
            if (info == null) return null;
            return info.GetType().GetProperties().Where(pi => pi.Name.ToLower() == field.ToLower()).First().GetValue(info, null);
        }
    }
}

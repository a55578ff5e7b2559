/*
 * Value converter that decides which of several alert elements is visible for a Datum. Each
 * element passes its own number as the converter parameter. The Datum's alertType, together with
 * replaceText for type 4, picks the one number that gets Visible, while every other number gets
 * Collapsed.
 */
using System;
using System.Windows.Data;
using static 华融校对Api.Service;
using System.Windows;
using 华融校对Api;

namespace 文本纠错.wpf
{
    class alertTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // value must be a Datum and parameter a numeric string; a null Datum or a non-numeric
            // parameter makes this throw.
            Datum d = value as Datum;
            string p = (string)parameter;
            int i = int.Parse(p);

            // Types 1 and 2 share element 1; no branch ever makes parameter 2 visible.
            if (d.alertType == 1 || d.alertType == 2)
            {
                if (i == 1)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            else if (d.alertType == 3)
            {
                if (i == 3)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }

            }
            else if (d.alertType == 4)
            {
                // Type 4 with replacement text shows element 4; with blank replaceText it falls
                // back to element 5, so alertType 4 with replaceText "" gives Visible only for
                // parameter 5.
                if (!string.IsNullOrWhiteSpace(d.replaceText))
                {
                    if (i == 4)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
                else
                {
                    if (i == 5)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
            }
            else
            {
                // Any other alertType, such as 0, also shows element 5.
                if (i == 5)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }

            }


        }
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The binding is one-way only; converting back is not supported.
            throw new NotSupportedException();
        }
    }
}

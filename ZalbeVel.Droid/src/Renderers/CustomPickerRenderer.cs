/*
 * Android renderer that shows a CustomPicker as a native NumberPicker wheel, whose entries are the
 * Description texts of the ItemsSource items. Selection syncs both ways: SelectedIndex changes set
 * the wheel's Value, and the wheel's ValueChanged handler writes the new index back to
 * SelectedIndex. Font family, size and color all go through UpdateFont, which colors the wheel
 * through the public API on Android Q and later, and through reflection before that. Each method
 * catches exceptions and writes them to the console.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ZalbeVel.Core.Controls;
using ZalbeVel.Core.ViewModels.Items;
using ZalbeVel.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Widget.NumberPicker;
using Console = System.Console;
using Color = Android.Graphics.Color;
using View = Android.Views.View;

[assembly: ExportRenderer(typeof(CustomPicker), typeof(CustomPickerRenderer))]
namespace ZalbeVel.Droid.Renderers
{
    public class CustomPickerRenderer : ViewRenderer<CustomPicker, NumberPicker>
    {
        public CustomPickerRenderer(Context context) : base(context) { }
        
        protected override void OnElementChanged(ElementChangedEventArgs<CustomPicker> e)
        {
            try
            {
                base.OnElementChanged(e);
                // A NumberPicker is created once per renderer; when the element is swapped, the
                // existing control is reused and its old handler is removed first.
                if (base.Control == null)
                {
                    NumberPicker picker = new NumberPicker(base.Context);
                    SetNativeControl(picker);
                    // Blocking descendant focus keeps the wheel's inner EditText child from
                    // receiving focus.
                    Control.DescendantFocusability = DescendantFocusability.BlockDescendants;
                }
                else
                {
                    // Unsubscribing before the subscription below keeps the handler from being
                    // attached twice when a new element replaces the old one.
                    base.Control.ValueChanged -= new EventHandler<ValueChangeEventArgs>(this.Control_ValueChanged);
                    Control.DescendantFocusability = DescendantFocusability.BlockDescendants;
                }

                if (e.NewElement != null)
                {
                    base.Control.ValueChanged += new EventHandler<ValueChangeEventArgs>(this.Control_ValueChanged);
                    Control.DescendantFocusability = DescendantFocusability.BlockDescendants;
                    // Order matters: the items set MaxValue and the displayed strings first,
                    // because UpdateSelectedIndex ignores any index outside MinValue to MaxValue.
                    this.UpdateItemsSource();
                    this.UpdateSelectedIndex();
                    this.UpdateFont();
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }

        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                base.OnElementPropertyChanged(sender, e);
                if (e.PropertyName == CustomPicker.ItemsSourceProperty.PropertyName)
                {
                    UpdateItemsSource();
                }
                else if (e.PropertyName == CustomPicker.SelectedIndexProperty.PropertyName)
                {
                    UpdateSelectedIndex();
                }
                else if (e.PropertyName == CustomPicker.FontFamilyProperty.PropertyName)
                {
                    // Font family, size and text color changes all rebuild the whole font state
                    // through UpdateFont.
                    UpdateFont();
                }
                else if (e.PropertyName == CustomPicker.FontSizeProperty.PropertyName)
                {
                    UpdateFont();
                }
                else if (e.PropertyName == CustomPicker.TextColorProperty.PropertyName)
                {
                    UpdateFont();
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void UpdateItemsSource()
        {
            try
            {
                var questions = new List<ItemPickerQuestionViewModel>();

                if (Element.ItemsSource != null)
                {
                    foreach (var item in Element.ItemsSource)
                    {
                        questions.Add(item as ItemPickerQuestionViewModel);
                    }
                }
                
                // A null or empty ItemsSource leaves the control's current range and strings
                // unchanged.
                if (questions.Count > 0)
                {
                    var values = new List<string>();
                    foreach (var item in questions)
                    {
                        values.Add(item.Description);
                    }
                    
                    // The last valid index; for example, 3 items give the range 0 to 2.
                    var maxValue = questions.Count - 1;
                    
                    // If the wheel sits past the new last index, SelectedIndex is clamped to it:
                    // Value 4 with 3 items sets SelectedIndex to 2.
                    if (maxValue < Control.Value)
                    {
                        Element.SelectedIndex = maxValue;
                    }
                    
                    // The picker looks up each shown value in the displayed-values array, so the
                    // range must never be wider than the array. When the list grows, the longer
                    // array is set before MaxValue is raised. When it shrinks, MaxValue is lowered
                    // first: going from 5 items to 2, MaxValue drops from 4 to 1 before the
                    // 2-string array is set.
                    var growing = Control.MaxValue <= maxValue;

                    if (growing)
                    {
                        Control.SetDisplayedValues(values.ToArray());
                    }
                    Control.MaxValue = maxValue;
                    Control.MinValue = 0;
                    if (!growing)
                    {
                        Control.SetDisplayedValues(values.ToArray());
                    }
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.Message);
            }

        }

        private void UpdateSelectedIndex()
        {
            try
            {
                // A negative index, or one beyond the loaded items, leaves the wheel where it is.
                if (Element.SelectedIndex < Control.MinValue || Element.SelectedIndex > Control.MaxValue)
                {
                    return;
                }
                Control.Value = Element.SelectedIndex;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

        }

        /// <summary>
        /// Updates the font settings
        /// </summary>
        private void UpdateFont()
        {
            try
            {
                Color txtColor = Color.Black;
                // Falls back to black when TextColor is left at its default.
                if (!Element.TextColor.IsDefault)
                {
                    txtColor = Element.TextColor.ToAndroid();
                }
                // A null or empty FontFamily gives the system font at FontSize; otherwise the
                // named family is used at that size.
                Font font = string.IsNullOrEmpty(Element.FontFamily) ? Font.SystemFontOfSize(Element.FontSize) : Font.OfSize(Element.FontFamily, Element.FontSize);
                SetTextColor(Control, font.ToTypeface(), txtColor);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

        }

        /// <summary>
        /// Value changed
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event.</param>
        private void Control_ValueChanged(object sender, ValueChangeEventArgs e)
        {
            try
            {
                // This reacts to the wheel turning; the resulting SelectedIndex change comes back
                // through UpdateSelectedIndex with the same number.
                Element.SelectedIndex = e.NewVal;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Sets the text color of the number picker.
        /// </summary>
        /// <param name="numberPicker">The number picker.</param>
        /// <param name="typeface">The typeface.</param>
        /// <param name="txtColor">The text color.</param>
        private static void SetTextColor(NumberPicker numberPicker, Typeface typeface, Color txtColor)
        {
            try
            {
                // From Android Q (API 29), NumberPicker exposes SetTextColor directly; older
                // versions need its private fields changed through Java reflection.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
                {
                    numberPicker.SetTextColor(txtColor);
                }
                else
                {
                    // Only a picker that contains an EditText child gets recolored, and the
                    // changes are made on the picker's own fields, not on the child.
                    int count = numberPicker.ChildCount;
                    for (int i = 0; i < count; i++)
                    {
                        View child = numberPicker.GetChildAt(i);
                        EditText txt = child as EditText;
                        if (txt != null)
                        {
                            try
                            {
                                // The private field mSelectorWheelPaint is read as a Paint, and
                                // its color is set to the RGB of txtColor with alpha fixed at 240
                                // of 255.
                                Java.Lang.Reflect.Field mSelectorWheelPaintField = numberPicker.Class.GetDeclaredField("mSelectorWheelPaint");
                                mSelectorWheelPaintField.Accessible = true;
                                ((Paint)mSelectorWheelPaintField.Get(numberPicker)).SetARGB(240, txtColor.R, txtColor.G, txtColor.B);
                                // The selection divider is replaced by a fixed color drawable at
                                // alpha 200 of 255, independent of txtColor.
                                Java.Lang.Reflect.Field dividerField = numberPicker.Class.GetDeclaredField("mSelectionDivider");
                                dividerField.Accessible = true;
                                ColorDrawable coloredShape = new ColorDrawable(Color.ParseColor("#a4a6a6"));
                                coloredShape.SetAlpha(200);
                                dividerField.Set(numberPicker, coloredShape);
                                // Invalidate redraws the picker, so the new paint and divider show
                                // at once.
                                numberPicker.Invalidate();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

}

/*
 * Builds a tappable button from two nested frames. The outer frame's padding lets BorderColor show
 * as a border of BorderSize, and the inner frame holds a stack of a label and an optional image,
 * with a star image laid over both in a grid. contructView creates the whole tree each time the
 * binding context changes, reading every bindable property at that moment. All bindable properties
 * share the ConfigChanged callback, which pushes colours, text, orientation, image alignment and
 * the star's visibility onto the existing children through refreshView. Until the first build,
 * refreshView does nothing, so earlier property values are picked up only by the build.
 */
using System;
using System.Windows.Input;
using ZalbeVel.Core.Converters;
using ZalbeVel.Core.Services;
using MvvmCross;
using Xamarin.Forms;
using ThicknessConverter = ZalbeVel.Core.Converters.ThicknessConverter;

namespace ZalbeVel.Core.Controls
{
    /// <summary>
    /// Lays content out as outer frame, then grid, then inner frame holding the label and image
    /// stack, with the star marker placed over the inner frame in the same grid.
    /// </summary>
    class CustomButtonView : ContentView
    {
        /// <summary>
        /// Embedded resource name of the star overlay, loaded through GetImageSourceFromPath just
        /// like ImageFileName.
        /// </summary>
        const string NEW_CATEGORY_STAR = "ZalbeVel.Core.Images.StarNewCategory.png";
        /// <summary>
        /// Becomes true at the end of contructView; refreshView checks it so that property changes
        /// arriving before the children exist do not touch null fields.
        /// </summary>
        public bool SizeCalculated = false;
        /// <summary>
        /// Outer frame: its background is BorderColor and its padding is BorderMargin, so the
        /// border is the strip of it left visible around the inner frame.
        /// </summary>
        CustomFrame customFrameParent;

        /// <summary>
        /// Holds the inner frame and the star marker in the same cell; later children draw above
        /// earlier ones, so the star sits over the button content.
        /// </summary>
        Grid backgroundLayerGrid;
        CustomFrame customFrame;
        StackLayout stack;
        Label label;
        Image markerNewCategory;
        /// <summary>
        /// Stays null when the button was built with no ImageFileName; refreshView checks for that
        /// before touching it.
        /// </summary>
        Image image;
        string _platform;

        IDeviceService _deviceService;
        ThicknessConverter _thicknessConverter;
        HeightConverter _listHeightConverter;

        #region Properties
        /// <summary>
        /// Like every property here, a change runs ConfigChanged and so refreshView, which updates
        /// the label text in place.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(propertyName: "Text", returnType: typeof(string), declaringType: typeof(CustomButtonView), defaultValue: string.Empty, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public String Text
        {
            get { return (String)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Swaps the text and background colours through BtnTextColor and BtnBackgroundColor;
        /// nothing in this class sets it, so it has to be set from outside.
        /// </summary>
        public static readonly BindableProperty IsPressedProperty = BindableProperty.Create(propertyName: "IsPressed", returnType: typeof(Boolean), declaringType: typeof(CustomButtonView), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public Boolean IsPressed
        {
            get { return (Boolean)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }

        public static readonly BindableProperty IsBtnEnabledProperty = BindableProperty.Create(propertyName: "IsBtnEnabled", returnType: typeof(Boolean), declaringType: typeof(CustomButtonView), defaultValue: true, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public Boolean IsBtnEnabled
        {
            get { return (Boolean)GetValue(IsBtnEnabledProperty); }
            set { SetValue(IsBtnEnabledProperty, value); }
        }

        //Apenas se o estado for Normal
        public static readonly BindableProperty TextColorNormalProperty = BindableProperty.Create(propertyName: "TextColorNormal", returnType: typeof(Color), declaringType: typeof(CustomButtonView), defaultValue: Color.Black, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public Color TextColorNormal
        {
            get { return (Color)GetValue(TextColorNormalProperty); }
            set { SetValue(TextColorNormalProperty, value); }
        }
        //Apenas se o estado for Normal
        public static readonly BindableProperty BackgroundColorNormalProperty = BindableProperty.Create(propertyName: "BackgroundColorNormal", returnType: typeof(Color), declaringType: typeof(CustomButtonView), defaultValue: Color.White, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public Color BackgroundColorNormal
        {
            get { return (Color)GetValue(BackgroundColorNormalProperty); }
            set { SetValue(BackgroundColorNormalProperty, value); }
        }
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(propertyName: "BorderColor", returnType: typeof(Color), declaringType: typeof(CustomButtonView), defaultValue: Color.White, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public static readonly BindableProperty BorderSizeProperty = BindableProperty.Create(propertyName: "BorderSize", returnType: typeof(int), declaringType: typeof(CustomButtonView), defaultValue: 0, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public int BorderSize
        {
            get { return (int)GetValue(BorderSizeProperty); }
            set { SetValue(BorderSizeProperty, value); }
        }

        public static readonly BindableProperty PaddingSettingProperty = BindableProperty.Create(propertyName: "PaddingSetting", returnType: typeof(Thickness), declaringType: typeof(CustomButtonView), defaultValue: new Thickness(15), defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public Thickness PaddingSetting
        {
            get { return (Thickness)GetValue(PaddingSettingProperty); }
            set { SetValue(PaddingSettingProperty, value); }
        }

        /// <summary>
        /// Read only when contructView builds the tap recognizer; refreshView does not update the
        /// recognizer, so a new command or parameter takes effect only on the next rebuild.
        /// </summary>
        public static readonly BindableProperty ActionCommmandProperty = BindableProperty.Create(propertyName: "ActionCommmand", returnType: typeof(ICommand), declaringType: typeof(CustomButtonView), defaultValue: null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public ICommand ActionCommmand
        {
            get { return (ICommand)GetValue(ActionCommmandProperty); }
            set { SetValue(ActionCommmandProperty, value); }
        }

        public static readonly BindableProperty ActionCommmandParameterProperty = BindableProperty.Create(propertyName: "ActionCommmandParameter", returnType: typeof(Object), declaringType: typeof(CustomButtonView), defaultValue: null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public Object ActionCommmandParameter
        {
            get { return GetValue(ActionCommmandParameterProperty); }
            set { SetValue(ActionCommmandParameterProperty, value); }
        }

        public static readonly BindableProperty BtnOpacityProperty = BindableProperty.Create(propertyName: "BtnOpacity", returnType: typeof(Double), declaringType: typeof(CustomButtonView), defaultValue: 1.0, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public double BtnOpacity
        {
            get { return (double)GetValue(BtnOpacityProperty); }
            set { SetValue(BtnOpacityProperty, value); }
        }

        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(propertyName: "CornerRadius", returnType: typeof(int), declaringType: typeof(CustomButtonView), defaultValue: 0, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public int CornerRadius
        {
            get { return (int)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public static readonly BindableProperty ImageFileNameProperty = BindableProperty.Create(propertyName: "ImageFileName", returnType: typeof(string), declaringType: typeof(CustomButtonView), defaultValue: string.Empty, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public String ImageFileName
        {
            get { return (String)GetValue(ImageFileNameProperty); }
            set { SetValue(ImageFileNameProperty, value); }
        }
        /// <summary>
        /// Multiplied by the device sizing ratio before use; with the default 0.5 and a ratio of 2,
        /// the image asks for a height of 1.
        /// </summary>
        public static readonly BindableProperty ImgRequestedHeightProperty = BindableProperty.Create(propertyName: "ImgRequestedHeight", returnType: typeof(Double), declaringType: typeof(CustomButtonView), defaultValue: 0.5, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public Double ImgRequestedHeight
        {
            get { return (Double)GetValue(ImgRequestedHeightProperty); }
            set { SetValue(ImgRequestedHeightProperty, value); }
        }

        /// <summary>
        /// Compared with "Left", "Right" and "Bottom" by exact, case-sensitive match; any other
        /// value, including "left" or null, is laid out as the default Top.
        /// </summary>
        public static readonly BindableProperty TextPositionProperty = BindableProperty.Create(propertyName: "TextPosition", returnType: typeof(string), declaringType: typeof(CustomButtonView), defaultValue: "Top", defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public String TextPosition
        {
            get { return (String)GetValue(TextPositionProperty); }
            set { SetValue(TextPositionProperty, value); }
        }

        /// <summary>
        /// With IsPressed false this is TextColorNormal; when pressed, the two normal colours trade
        /// places, so black text on white becomes white text on black.
        /// </summary>
        public Color BtnTextColor
        {
            get
            {
                return !IsPressed ? TextColorNormal : BackgroundColorNormal;
            }
        }

        /// <summary>
        /// Mirror of BtnTextColor: the normal background when not pressed, the normal text colour
        /// when pressed.
        /// </summary>
        public Color BtnBackgroundColor
        {
            get
            {
                return !IsPressed ? BackgroundColorNormal : TextColorNormal;
            }
        }

        /// <summary>
        /// Uniform padding for the outer frame; BorderSize 2 gives Thickness(2, 2, 2, 2), so a
        /// 2-unit ring of BorderColor shows around the inner frame, and 0 shows none.
        /// </summary>
        public Thickness BorderMargin
        {
            get
            {
                return new Thickness(BorderSize, BorderSize, BorderSize, BorderSize);
            }
        }

        /// <summary>
        /// Horizontal only when there is an image and the text sits to its left or right; text-only
        /// buttons and Top or Bottom positions stack vertically.
        /// </summary>
        public StackOrientation BtnOrientation
        {
            get
            {
                return (String.IsNullOrEmpty(ImageFileName) || !("Right".Equals(TextPosition) || "Left".Equals(TextPosition))) ? StackOrientation.Vertical : StackOrientation.Horizontal;
            }
        }

        /// <summary>
        /// Decides in contructView whether the image is created at all and whether the inner
        /// padding is dropped.
        /// </summary>
        public bool BtnTextOnly
        {
            get
            {
                return String.IsNullOrEmpty(ImageFileName);
            }
        }

		public static readonly BindableProperty BtnTextColorProperty = BindableProperty.Create(propertyName: "BtnTextColor", returnType: typeof(Color), declaringType: typeof(CustomButtonView), defaultValue: Color.Black, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);

		public static readonly BindableProperty BtnBackgroundColorProperty = BindableProperty.Create(propertyName: "BtnBackgroundColor", returnType: typeof(Color), declaringType: typeof(CustomButtonView), defaultValue: Color.Black, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);

		/// <summary>
		/// Sets the star marker's visibility when the view is built, and refreshView follows each
		/// later change.
		/// </summary>
		public static readonly BindableProperty IsNewCategoryProperty = BindableProperty.Create(propertyName: "IsNewCategory", returnType: typeof(bool), declaringType: typeof(CustomButtonView), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ConfigChanged);
        public bool IsNewCategory
        {
            get { return (bool)GetValue(IsNewCategoryProperty); }
            set { SetValue(IsNewCategoryProperty, value); }
		}
        #endregion

        /// <summary>
        /// Device scale factor applied to PaddingSetting and ImgRequestedHeight; it is read once in
        /// the constructor and stays 1 only until then.
        /// </summary>
        double _sizingRatioToScale = 1;

        /// <summary>
        /// Resolves IDeviceService from the MvvmCross container, so that service must be registered
        /// before any instance is created; the children are built later, in
        /// OnBindingContextChanged.
        /// </summary>
        public CustomButtonView()
        {
            _deviceService = Mvx.IoCProvider.Resolve<IDeviceService>();
            _platform = Device.RuntimePlatform;
            _sizingRatioToScale = _deviceService.Sizing.GetSizingRatioToScale();
            _thicknessConverter = new ThicknessConverter();
            _listHeightConverter = new HeightConverter();
        }

        /// <summary>
        /// Builds a new child tree from the current property values and replaces Content with it,
        /// so calling it again discards the previous frames, label and image along with any state
        /// they held.
        /// </summary>
        protected void contructView()
        {
            customFrameParent = new CustomFrame()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = BorderMargin,
                Opacity = BtnOpacity,
                IsEnabled = IsBtnEnabled,
                BackgroundColor = BorderColor,
                CornerRadius = CornerRadius
            };

            // Attached to the outer frame, so the whole button, border strip included, takes the
            // tap; the command and parameter are captured here once.
            customFrameParent.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = ActionCommmand,
                CommandParameter = ActionCommmandParameter
            });

            // Only the outer frame's shadow depends on the platform; the inner frame always has
            // HasShadow false.
            if (Device.RuntimePlatform == Device.iOS)
            {
                customFrameParent.HasShadow = false;
            }

            // Clips its children to its bounds, so the stretched star image cannot draw past the
            // button's edges.
            backgroundLayerGrid = new Grid()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsClippedToBounds = true
            };

            // Aspect.Fill together with FillAndExpand stretches the star over the whole grid cell,
            // ignoring the image's own proportions.
            markerNewCategory = new Image()
            {
                IsVisible = IsNewCategory,
                Source = GetImageSourceFromPath(NEW_CATEGORY_STAR),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Aspect = Aspect.Fill
            };

            // PaddingSetting is scaled per side: the default Thickness(15) with a sizing ratio of
            // 1.5 becomes 22.5 on each side; a text-only button resets this to zero below.
            customFrame = new CustomFrame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(_sizingRatioToScale * PaddingSetting.Left, _sizingRatioToScale * PaddingSetting.Top, _sizingRatioToScale * PaddingSetting.Right, _sizingRatioToScale * PaddingSetting.Bottom),
                BackgroundColor = BtnBackgroundColor,
                CornerRadius = CornerRadius,
                HasShadow = false
            };
			
            stack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsClippedToBounds = true,
                Spacing = 0,
                Orientation = BtnOrientation
            };

            label = new Label
            {
                Text = Text,
                Margin = 1,
                TextColor = BtnTextColor,
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            // Text-only layout: the label alone is centred on both axes and the inner frame keeps
            // no padding, so the label uses the whole inner area.
            if (BtnTextOnly)
            {
                customFrame.Padding = new Thickness(0, 0, 0, 0);
                label.HorizontalOptions = LayoutOptions.CenterAndExpand;
                label.VerticalOptions = LayoutOptions.CenterAndExpand;
                stack.Children.Add(label);
            }
            else
            {
                label.HorizontalOptions = LayoutOptions.Center;
                label.VerticalOptions = LayoutOptions.Center;

                // Created only in this branch, which is why image can be null; setting
                // ImageFileName later updates its source but never adds an image to a text-only
                // button.
                image = new Image
                {
                    Source = GetImageSourceFromPath(ImageFileName),
                    HeightRequest = _sizingRatioToScale * ImgRequestedHeight,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Aspect = Aspect.AspectFit
                };

                // Each position sets alignment only on the axis the stack runs along: the label is
                // pushed to the matching end and the image is centred in the remaining space.
                if ("Left".Equals(TextPosition))
                {
                    image.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    label.HorizontalOptions = LayoutOptions.StartAndExpand;
                }
                else if ("Right".Equals(TextPosition))
                {
                    image.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    label.HorizontalOptions = LayoutOptions.EndAndExpand;
                }
                else if ("Bottom".Equals(TextPosition))
                {
                    image.VerticalOptions = LayoutOptions.CenterAndExpand;
                    label.VerticalOptions = LayoutOptions.EndAndExpand;
                }
                else
                {
                    image.VerticalOptions = LayoutOptions.CenterAndExpand;
                    label.VerticalOptions = LayoutOptions.StartAndExpand;
                }

                // Child order puts the label on the side named by TextPosition: for Bottom and
                // Right the image comes first; for Left, Top and any unrecognised value the label
                // comes first.
                if ("Bottom".Equals(TextPosition) || "Right".Equals(TextPosition))
                {
                    stack.Children.Add(image);
                    stack.Children.Add(label);
                }
                else
                {
                    stack.Children.Add(label);
                    stack.Children.Add(image);
                }
            }

            // The grid is placed in the outer frame before its children are added; the add order
            // decides drawing order and keeps the star above the inner frame.
            customFrame.Content = stack;
            customFrameParent.Content = backgroundLayerGrid;
            backgroundLayerGrid.Children.Add(customFrame);            
            backgroundLayerGrid.Children.Add(markerNewCategory);

            // SizeCalculated is set only after Content is replaced, so refreshView never runs on a
            // half-built tree.
            Content = customFrameParent;
            SizeCalculated = true;
        }

        /// <summary>
        /// Updates the existing children in place; PaddingSetting, ImgRequestedHeight, the tap
        /// command and the order of label and image are not reapplied here and change only on the
        /// next contructView.
        /// </summary>
        void refreshView()
        {
            // Property changes during initialisation arrive before the first build, while the
            // children are still null.
            if (!SizeCalculated) return;
            customFrameParent.Opacity = BtnOpacity;
            customFrameParent.IsEnabled = IsBtnEnabled;
            customFrameParent.BackgroundColor = BorderColor;
            customFrameParent.Padding = BorderMargin;
            customFrameParent.CornerRadius = CornerRadius;
            customFrame.BackgroundColor = BtnBackgroundColor;
            customFrame.CornerRadius = CornerRadius;
            stack.Orientation = BtnOrientation;
            label.Text = Text;
            label.TextColor = BtnTextColor;
            markerNewCategory.IsVisible = IsNewCategory;
            // The alignment branches repeat those in contructView; because each sets only one
            // axis, options left on the other axis by an earlier TextPosition stay in place.
            if (image != null)
            {
                image.Source = GetImageSourceFromPath(ImageFileName);
                if ("Left".Equals(TextPosition))
                {
                    image.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    label.HorizontalOptions = LayoutOptions.StartAndExpand;
                }
                else if ("Right".Equals(TextPosition))
                {
                    image.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    label.HorizontalOptions = LayoutOptions.EndAndExpand;
                }
                else if ("Bottom".Equals(TextPosition))
                {
                    image.VerticalOptions = LayoutOptions.CenterAndExpand;
                    label.VerticalOptions = LayoutOptions.EndAndExpand;
                }
                else
                {
                    image.VerticalOptions = LayoutOptions.CenterAndExpand;
                    label.VerticalOptions = LayoutOptions.StartAndExpand;
                }
            }
        }

        /// <summary>
        /// Shared callback for every bindable property; the cast yields null for any other object
        /// type, and then nothing happens.
        /// </summary>
        static void ConfigChanged(BindableObject obj, object oldValue, object newValue)
        {
            (obj as CustomButtonView)?.refreshView();
        }

        /// <summary>
        /// The first binding context change builds the view, and each later one rebuilds it from
        /// scratch, replacing the content and recreating the tap recognizer.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            contructView();
        }

        /// <summary>
        /// Turns a name into an embedded-resource image source; null and empty names give null,
        /// which leaves the Image showing nothing.
        /// </summary>
        ImageSource GetImageSourceFromPath(string value)
        {
            string path = value ?? "";
            if (String.IsNullOrEmpty(path)) return null;

            Type type = null;
            var prefix = "";
            // With type null and prefix empty, the resource name passed to
            // ImageSource.FromResource is exactly the given path, for example NEW_CATEGORY_STAR.
            return (type == null) ? ImageSource.FromResource(prefix + path) : ImageSource.FromResource(prefix + path, type);
        }
    }


}

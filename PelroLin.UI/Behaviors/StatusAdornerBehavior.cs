using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace PelroLin.UI.Behaviors
{
    /// <summary>
    /// Provides attached properties that allow a control to display a status adorner.
    /// </summary>
    [Localizability(LocalizationCategory.NeverLocalize)]
    public class StatusAdornerBehavior
    {
        /// <summary>
        /// Setting this to true draws the status border; setting it back to false removes it.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached(
                "IsEnabled",
                typeof(bool),
                typeof(StatusAdornerBehavior),
                new FrameworkPropertyMetadata(false, OnIsEnabledChanged));

        /// <summary>
        /// Only a change to true subscribes the focus handler; setting it back to false does not
        /// unsubscribe it.
        /// </summary>
        public static readonly DependencyProperty DisableOnKeyboardFocusProperty =
            DependencyProperty.RegisterAttached(
                "DisableOnKeyboardFocus",
                typeof(bool),
                typeof(StatusAdornerBehavior),
                new FrameworkPropertyMetadata(false, OnDisableOnKeyboardFocusChanged));

        /// <summary>
        /// Determines whether the <see cref="StatusAdorner"/> adorner is shown
        /// around the specified <paramref name="element"/>.
        /// </summary>
        /// <param name="element">The element the status adorner is applied to.</param>
        public static bool GetIsEnabled(FrameworkElement element) => (bool)element.GetValue(IsEnabledProperty);
        public static void SetIsEnabled(FrameworkElement element, bool value) => element.SetValue(IsEnabledProperty, value);

        /// <summary>
        /// Determines whether the <see cref="StatusAdorner"/> adorner is disabled
        /// when the specified <paramref name="element"/> receives keyboard focus.
        /// </summary>
        /// <param name="element">The element the status adorner is applied to.</param>
        public static bool GetDisableOnKeyboardFocus(FrameworkElement element) => (bool)element.GetValue(DisableOnKeyboardFocusProperty);
        public static void SetDisableOnKeyboardFocus(FrameworkElement element, bool value) => element.SetValue(DisableOnKeyboardFocusProperty, value);

        /// <summary>
        /// The event handler for <see cref="IsEnabledProperty"/>.
        /// </summary>
        private static void OnIsEnabledChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is UIElement element)
            {
                // The layer lookup fails before the element is in a visual tree with an adorner
                // decorator, and the change is then dropped silently.
                var layer = AdornerLayer.GetAdornerLayer(element);
                if (layer == null) return;

                // Each false-to-true change adds a new adorner, and a false value removes only the
                // first StatusAdorner found.
                if ((bool)args.NewValue)
                    layer.Add(new StatusAdorner(element));
                else
                {
                    var adorner = layer.GetAdorners(element)?
                        .Select(a => a)?
                        .OfType<StatusAdorner>()
                        .FirstOrDefault();
                    if (adorner != null) layer.Remove(adorner);
                }
            }
        }

        /// <summary>
        /// The event handler for <see cref="DisableOnKeyboardFocusProperty"/>.
        /// </summary>
        private static void OnDisableOnKeyboardFocusChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is FrameworkElement element && (bool)args.NewValue)
            {
                // Each set to true adds one more subscription, so toggling the property repeatedly
                // stacks handlers on the same element.
                element.IsKeyboardFocusWithinChanged += OnIsKeyboardFocusWithinChanged;
            }
        }

        /// <summary>
        /// The event handler for <see cref="UIElement.IsKeyboardFocusWithinChanged"/>.
        /// </summary>
        private static void OnIsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only focus entering the element or its children clears the border; losing focus
            // leaves it cleared.
            if (sender is FrameworkElement element && (bool)e.NewValue)
                SetIsEnabled(element, false);
        }

        /// <summary>
        /// An adorner that supports a status visualization. It specifies how to display the status -
        /// the colored border.
        /// </summary>
        private class StatusAdorner : Adorner
        {
            public StatusAdorner(UIElement adornedElement)
            : base(adornedElement) { }

            protected override void OnRender(DrawingContext drawingContext)
            {
                // The rectangle lies in the adorned element's local space, so it starts at the
                // origin rather than at the layout offset.
                var adornedElementRect = new Rect(new Point(), AdornedElement.RenderSize);

                // A zero-size element produces no border.
                if (adornedElementRect.IsEmpty) return;

                // A one-pixel pen is centred on the edge, so pulling each side in by half a pixel
                // keeps the stroke inside the bounds, for example 100 wide becomes 99.
                adornedElementRect.Inflate(-0.5, -0.5);

                // Falls back to DarkOrange if the converter yields null.
                var brush = new SolidColorBrush(
                    ((Color?)ColorConverter.ConvertFromString("#FFB901")) ?? Colors.DarkOrange);

                drawingContext.DrawRectangle(
                    null,
                    new Pen(brush, 1),
                    adornedElementRect);

                // Setting the effect on every render replaces the previous glow each time instead
                // of stacking, and ShadowDepth 0 centres it around the border.
                Effect = new DropShadowEffect
                {
                    BlurRadius = 5,
                    Color = Colors.DarkOrange,
                    Direction = 0,
                    Opacity = 1,
                    RenderingBias = RenderingBias.Performance,
                    ShadowDepth = 0
                };
            }
        }
    }
}

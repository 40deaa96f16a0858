/*
 * Lays a FrameworkElement over a ContentControl's content by putting it in the adorner layer,
 * shown only while IsAdornerVisible is true, AdornerContent is set and the control is loaded. Both
 * property-change callbacks and the Loaded event lead into UpdateAdorner, which first removes any
 * current adorner, so at most one ContentAdorner exists at a time; Unloaded removes it. The
 * content is made a logical child of the control and a visual child of the adorner, and Disconnect
 * releases that visual parent so the same element can go into the next adorner.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Alreren.NetConfigurator.UI.Controls
{
    /// <summary>
    /// A content control that lays AdornerContent over its own content, in the adorner layer,
    /// while IsAdornerVisible is true.
    /// </summary>
    public class AdornedControl : ContentControl
    {
        #region Dependency Properties

        /// <summary>
        /// Defaults to false; every change rebuilds the adorner through AdornerPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty IsAdornerVisibleProperty =
            DependencyProperty.Register("IsAdornerVisible", typeof(bool), typeof(AdornedControl),
                                        new FrameworkPropertyMetadata(false, AdornerPropertyChanged));

        /// <summary>
        /// Defaults to null; a change swaps the logical child and then rebuilds the adorner.
        /// </summary>
        public static readonly DependencyProperty AdornerContentProperty =
            DependencyProperty.Register("AdornerContent", typeof(FrameworkElement), typeof(AdornedControl),
                                        new FrameworkPropertyMetadata(null, AdornerContentPropertyChanged));

        #endregion

        #region Fields

        /// <summary>
        /// The layer the current adorner was added to, kept so RemoveAdorner removes it from that
        /// same layer; it is non-null whenever _adorner is non-null.
        /// </summary>
        private AdornerLayer _adornerLayer;
        /// <summary>
        /// Non-null only while an overlay is shown.
        /// </summary>
        private ContentAdorner _adorner;

        #endregion

        public AdornedControl()
        {
            // The adorner layer exists only once the control is in a window.
            Loaded += (sender, e) => UpdateAdorner();
            // Removing on Unloaded keeps the adorner out of the layer once the control leaves the
            // tree; a later Loaded builds it again.
            Unloaded += (sender, e) => RemoveAdorner();
        }

        #region Properties

        public bool IsAdornerVisible
        {
            get { return (bool)GetValue(IsAdornerVisibleProperty); }
            set { SetValue(IsAdornerVisibleProperty, value); }
        }

        public FrameworkElement AdornerContent
        {
            get { return (FrameworkElement)GetValue(AdornerContentProperty); }
            set { SetValue(AdornerContentProperty, value); }
        }

        #endregion

        #region Helpers

        private static void AdornerPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AdornedControl)d).UpdateAdorner();
        }

        /// <summary>
        /// The content is a logical child of this control, so its bindings read this control's
        /// DataContext.
        /// </summary>
        private static void AdornerContentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (AdornedControl)d;

            // The old element stops being a logical child before the new one is added, so only the
            // current content keeps this control as its logical parent.
            if (e.OldValue != null)
            {
                control.RemoveLogicalChild(e.OldValue);
            }

            if (e.NewValue != null)
            {
                control.AddLogicalChild(e.NewValue);
            }

            control.UpdateAdorner();
        }

        private void UpdateAdorner()
        {
            // Removing first means a change of content or visibility never leaves a stale overlay,
            // and the old adorner gives up the element before a new adorner adds it, since a WPF
            // element can have only one visual parent.
            RemoveAdorner();

            // Before Loaded the control has no visual ancestors, so the layer lookup below could
            // not succeed.
            if (!IsAdornerVisible || AdornerContent == null || !IsLoaded)
            {
                return;
            }

            // Walks up the visual tree to the nearest adorner layer; when there is none, nothing
            // is shown and _adorner stays null.
            _adornerLayer = AdornerLayer.GetAdornerLayer(this);

            if (_adornerLayer != null)
            {
                _adorner = new ContentAdorner(this, AdornerContent);
                _adornerLayer.Add(_adorner);
            }
        }

        private void RemoveAdorner()
        {
            if (_adorner != null)
            {
                // The adorner is taken out of the layer, then releases its child, then both fields
                // are cleared together.
                _adornerLayer.Remove(_adorner);
                _adorner.Disconnect();
                _adorner = null;
                _adornerLayer = null;
            }
        }

        #endregion

        /// <summary>
        /// Shows one element over the whole of the adorned element.
        /// </summary>
        private sealed class ContentAdorner : Adorner
        {
            private readonly FrameworkElement _child;

            public ContentAdorner(UIElement adornedElement, FrameworkElement child) : base(adornedElement)
            {
                _child = child;
                // Registering the child as a visual child, together with VisualChildrenCount and
                // GetVisualChild, is what lets it render and receive input.
                AddVisualChild(_child);
            }

            protected override int VisualChildrenCount
            {
                get { return 1; }
            }

            protected override Visual GetVisualChild(int index)
            {
                return _child;
            }

            protected override Size MeasureOverride(Size constraint)
            {
                // Sizes the overlay to the adorned element's rendered size whatever the
                // constraint, so a 200 by 100 control gets a 200 by 100 overlay.
                _child.Measure(AdornedElement.RenderSize);
                return AdornedElement.RenderSize;
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                // The child fills the whole adorner, starting at its top-left corner.
                _child.Arrange(new Rect(finalSize));
                return finalSize;
            }

            /// <summary>
            /// Frees the element so that the next adorner can show it.
            /// </summary>
            public void Disconnect()
            {
                RemoveVisualChild(_child);
            }
        }
    }
}

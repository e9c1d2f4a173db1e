/*
 * Defines an attached ulong property that renders a 64-bit address into a TextBlock or a Span. The
 * address is shown as sixteen uppercase hex digits, with the last four set apart by a space and
 * shown in bold. Setting the property runs the change callback, which rebuilds the target's
 * inlines. Other element types are ignored.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ManagementInterface.Utils
{
    public static class ReceiverIeeeAddress
    {
        /// <summary>
        /// The default is 0, and the callback runs only on a change, so an element never set to a
        /// non-zero address shows nothing from this property.
        /// </summary>
        public static readonly DependencyProperty IeeeAddressProperty =
            DependencyProperty.RegisterAttached(
                "IeeeAddress",
                typeof(ulong),
                typeof(ReceiverIeeeAddress),
                new FrameworkPropertyMetadata(0ul, FrameworkPropertyMetadataOptions.AffectsRender, IeeeAddressPropertyChanged)
            );

        public static void SetIeeeAddress(DependencyObject element, ulong value)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            element.SetValue(IeeeAddressProperty, value);
        }

        public static ulong GetIeeeAddress(DependencyObject element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            return (ulong)element.GetValue(IeeeAddressProperty);
        }

        [Localizable(false)]
        static void IeeeAddressPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            InlineCollection? target = null;

            if (d is TextBlock textBlock)
            {
                // Any Text set on the block is removed so that only the generated inlines are
                // displayed.
                d.ClearValue(TextBlock.TextProperty);
                target = textBlock.Inlines;
            }

            // A TextBlock is not a Span, so at most one of these branches applies.
            if (d is Span span)
            {
                target = span.Inlines;
            }

            if (target is not null)
            {
                // Clearing the inlines first means each change replaces the previous rendering
                // instead of appending to it.
                target.Clear();

                var address = (ulong?)e.NewValue ?? 0ul;
                // X16 always pads to sixteen digits, so both substrings below stay in range. For
                // example, 0x1234 gives "0000000000001234", which splits into "000000000000" and a
                // bold "1234".
                var addressInHexString = String.Format("{0:X16}", address);
                var firstPart = addressInHexString.Substring(0, 12);
                var secondPart = addressInHexString.Substring(12, 4);

                target.Add(new Span()
                {
                    Inlines =
                    {
                            new Run(firstPart),
                            new Run(" "),
                            new Bold(new Run(secondPart))
                        }
                });
            }
        }
    }

}

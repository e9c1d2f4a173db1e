/*
 * Defines an attached boolean property that gives an element a Gaussian blur of radius 5 while the
 * property is true and removes it when the property is false.
 */
#nullable enable

using System;
using System.Windows;
using System.Windows.Media.Effects;

namespace ManagementInterface.Utils;

public static class ConditionalBlurEffect
{
    /// <summary>
    /// The default is false, and the callback fires only when the value actually changes.
    /// </summary>
    public static readonly DependencyProperty EnabledProperty =
        DependencyProperty.RegisterAttached(
            "Enabled",
            typeof(bool),
            typeof(ConditionalBlurEffect),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, EnabledChanged)
        );

    public static void SetEnabled(UIElement element, bool value)
    {
        if (element == null)
            throw new ArgumentNullException(nameof(element));

        element.SetValue(EnabledProperty, value);
    }

    public static bool GetEnabled(UIElement element)
    {
        if (element == null)
            throw new ArgumentNullException(nameof(element));

        return (bool)element.GetValue(EnabledProperty);
    }

    static void EnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var element = d as UIElement;
        // Clearing first means switching the flag off removes the blur, and switching it on
        // replaces any effect that was set locally on the element.
        element.ClearValue(UIElement.EffectProperty);
        if ((bool?)e.NewValue ?? false)
            element.Effect = new BlurEffect() { Radius = 5, KernelType = KernelType.Gaussian };
    }
}

// Stand-in for part of the Gum UI library (not served here): the controls that the game builds,
// a tree of panels and buttons under GumService.Default.Root. Written from the game's calls.

using System;
using System.Collections.Generic;
using Gum.DataTypes;
using Gum.Forms.DefaultVisuals.V3;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MonoGameGum;

namespace Gum.Forms.Controls;

public class FrameworkElement
{
    /// <summary>
    /// Input devices and key combos that move the focus and click the focused button.
    /// </summary>
    public static List<GumKeyboard> KeyboardsForUiControl { get; } = new List<GumKeyboard>();
    public static List<GumGamePad> GamePadsForUiControl { get; } = new List<GumGamePad>();
    public static List<KeyCombo> TabKeyCombos { get; } = new List<KeyCombo>();
    public static List<KeyCombo> TabReverseKeyCombos { get; } = new List<KeyCombo>();

    /// <summary>
    /// Position in pixels relative to the parent.
    /// </summary>
    public float X { get; set; }
    public float Y { get; set; }
    public float Width { get; set; }
    public float Height { get; set; }
    public DimensionUnitType WidthUnits { get; set; }
    public DimensionUnitType HeightUnits { get; set; }
    public bool IsVisible { get; set; } = true;
    public object Visual { get; protected set; }

    public FrameworkElement Parent { get; private set; }
    public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();

    /// <summary>
    /// Fill, the only dock, spreads the element over the whole canvas.
    /// </summary>
    public void Dock(Wireframe.Dock dock)
    {
        X = 0;
        Y = 0;
        Width = GumService.Default.CanvasWidth;
        Height = GumService.Default.CanvasHeight;
    }

    public void AddToRoot()
    {
        GumService.Default.Root.AddChild(this);
    }

    public void AddChild(FrameworkElement child)
    {
        child.Parent = this;
        Children.Add(child);
    }

    /// <summary>
    /// Bounds on the canvas; the parent's position is added to the element's own.
    /// </summary>
    internal Rectangle AbsoluteBounds
    {
        get
        {
            var parent = Parent?.AbsoluteBounds ?? Rectangle.Empty;
            return new Rectangle((int)(parent.X + X), (int)(parent.Y + Y), (int)Width, (int)Height);
        }
    }
}

public class Panel : FrameworkElement
{
}

public class Button : FrameworkElement
{
    /// <summary>
    /// The label; the game leaves it null, so only the background shows, and this stand-in draws
    /// no labels.
    /// </summary>
    public string Text { get; set; }

    public event EventHandler Click;

    public Button()
    {
        Visual = new ButtonVisual();
    }

    internal void PerformClick()
    {
        Click?.Invoke(this, EventArgs.Empty);
    }
}

/// <summary>
/// A key that triggers the combo when it is pushed.
/// </summary>
public class KeyCombo
{
    public Keys PushedKey { get; set; }
}

/*
 * Shows a gray placeholder as the box's own Text until the user types, and tells the placeholder
 * apart from real input by comparing Text with the hint string. Key, focus, click and text-change
 * overrides share the one hint string and the original fore colour: a non-excluded key press
 * clears the hint, an empty box gets the hint back on key-up or leave, and every text change
 * re-picks the colour. RealText hides the hint from callers, returning "" whenever the box shows
 * it. Because all checks are string comparisons, a user who types exactly the hint text is treated
 * as having entered nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

public class HintTextBox : TextBox
{
    /// <summary>
    /// Captured in the constructor before the hint colour is applied, so it holds the colour to
    /// restore for real input.
    /// </summary>
    private readonly Color originalForeColor;

    public string HintText
    {
        get { return hintText; }
        // Replaces the shown text only if the old hint was on display; for example, with hint
        // "Name" showing, setting "Email" makes Text "Email", while typed input stays as it is.
        set
        {
            bool showingHint = Text == hintText;
            hintText = value;
            if (showingHint)
                Text = value;
        }
    }
    /// <summary>
    /// Keys that must not clear the hint; Back and Delete are included, so they cannot erase it.
    /// </summary>
    private readonly HashSet<Keys> excludedKeys = new HashSet<Keys>
    {
        Keys.Return, Keys.Up, Keys.Down, Keys.Left, Keys.Right,
        Keys.ShiftKey, Keys.Alt, Keys.Control, Keys.ControlKey,
        Keys.Tab, Keys.Escape,
        Keys.LWin, Keys.RWin, Keys.Apps, Keys.CapsLock, Keys.Capital,
        Keys.NumLock, Keys.Scroll, Keys.Pause, Keys.Insert, Keys.Home,
        Keys.End, Keys.PageUp, Keys.PageDown, Keys.PrintScreen
        , Keys.Delete,
        Keys.Back, Keys.Shift, Keys.Delete

};
    private string hintText = "";
    private readonly Color hintColor = Color.Gray;



    public HintTextBox()
    {
        Text = hintText;
        originalForeColor = ForeColor;
        ForeColor = hintColor;
    }

    protected override void OnClick(EventArgs e)
    {
        base.OnClick(e);
        if (Text == hintText)
        {
            SelectionStart = 0; // تنظیم موقعیت نشانگر در ابتدا
            SelectionLength = 0; // حذف انتخاب متن
        }
    }

    protected override void OnEnter(EventArgs e)
    {
        base.OnEnter(e);
        if (Text == hintText)
        {
            SelectionStart = 0; // تنظیم موقعیت نشانگر در ابتدا
            SelectionLength = 0; // حذف انتخاب متن
        }
    }

    protected override void OnLeave(EventArgs e)
    {
        base.OnLeave(e);
        if (Text == "")
        {
            Text = hintText;
            ForeColor = hintColor;
        }
    }

    /// <summary>
    /// For a key outside the excluded set, clearing the hint before the key is processed lets the
    /// typed character become the first character of the text; excluded keys have their key press
    /// suppressed so no character is added.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);

        if (Text == hintText)
        {

            // اگر کلید خاصی نیست، متن را پاک کنیم
            if (!excludedKeys.Contains(e.KeyCode))
            {
                Text = "";

            }
            else
            {
                e.SuppressKeyPress = true; // عدم پردازش کلید
            }
        }
    }

    /// <summary>
    /// Restores the hint as soon as a key leaves the box empty, for example after Backspace removes
    /// the last character.
    /// </summary>
    protected override void OnKeyUp(KeyEventArgs e)
    {
        base.OnKeyUp(e);
        if (Text == "")
        {
            Text = hintText;
            ForeColor = hintColor;
        }
    }

    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        if (Text == hintText)
        {
            ForeColor = hintColor;
        }
        else
        {
            ForeColor = originalForeColor;
        }
    }

    public string RealText
    {
        get
        {
            if (Text == hintText)
            {
                return "";
            }
            return Text;
        }
        set
        {
            // An empty value or one equal to the hint both put the box into hint mode.
            if (value == "" || value == hintText)
            {
                Text = hintText;
                ForeColor = hintColor;
            }
            else
            {
                Text = value;
                ForeColor = originalForeColor;
            }
        }
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
        base.OnEnabledChanged(e);

        // A disabled box is always gray; re-enabling it picks the colour again from the text.
        if (!Enabled)
        {
            ForeColor = hintColor;
        }
        else
        {
            ForeColor = Text == hintText ? hintColor : originalForeColor;
        }
    }
}

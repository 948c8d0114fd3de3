/*
 * A flat WinForms button that switches between a pressed and an unpressed look on each click. The
 * Pressed setter is the one place that changes the state, and it also sets the back color, text
 * color and image. The mouse-enter and mouse-leave handlers change only the text color, and the
 * leave handler checks Pressed so that a pressed button keeps its white text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using TstJWS.Properties;

namespace TstJWS.Components
{
    class ChipButton : Button
    {
        private bool pressed;

        public ChipButton() : base()
        {

            this.FlatAppearance.BorderSize = 1;
            this.FlatAppearance.BorderColor = Color.FromArgb(64, 64, 64);
            // The mouse-down color matches the BackColor that Pressed sets, so the flash while
            // pressing looks the same as the pressed state.
            this.FlatAppearance.MouseDownBackColor = Color.FromArgb(15, 45, 81);
            this.FlatAppearance.MouseOverBackColor = Color.FromArgb(30, 70, 117);
            this.FlatStyle = FlatStyle.Flat;
            this.ForeColor = Color.Black;
            this.pressed = false;
            this.TabStop = false;
            this.ImageAlign = ContentAlignment.MiddleLeft;

            this.Click += new EventHandler(this.OnClick);
            this.MouseEnter += new EventHandler(this.OnMouseEnter);
            this.MouseLeave += new EventHandler(this.OnMouseLeave);


        }

        public Boolean Pressed
        {
            get { return this.pressed; }
            set
            {
                if (value)
                {
                    this.pressed = true;
                    this.BackColor = Color.FromArgb(15, 45, 81);
                    this.ForeColor = Color.White;
                    // The image appears at the left because the constructor sets ImageAlign.
                    this.Image = Resources.save;
                }
                else
                {
                    this.pressed = false;
                    this.BackColor = System.Drawing.SystemColors.Control;
                    // After a click the cursor is usually still over the button, so the text stays
                    // white as OnMouseEnter left it. OnMouseLeave turns it black later, because
                    // Pressed is false by then.
                    if (!this.RectangleToScreen(this.ClientRectangle).Contains(Cursor.Position))
                        this.ForeColor = Color.Black;
                    this.Image = null;
                }
            }

        }

        /// <summary>
        /// Switches the state through the Pressed setter, so the colors and image follow the new
        /// state.
        /// </summary>
        private void OnClick(Object sender, EventArgs e)
        {
            if (!this.Pressed)
            {
                this.Pressed = true;
            }

            else
            {
                this.Pressed = false;
            }
        }

        private void OnMouseEnter(Object sender, EventArgs e)
        {
            this.ForeColor = Color.White;
        }

        private void OnMouseLeave(Object sender, EventArgs e)
        {
            if (!this.Pressed)
            {
                this.ForeColor = Color.Black;
            }
        }
    }
}

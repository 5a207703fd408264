/*
 * Sets up a fixed-size, centred dialog with the application icon. At load it makes the direct
 * child buttons whose names match two StringTable entries the form's Accept and Cancel buttons.
 * Load errors are logged instead of thrown. The finally block clears the wait cursor, flags the
 * form as activated and repaints, whether or not loading succeeded.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BatchHTMLValidator
{
    public class CustomForm : System.Windows.Forms.Form
    {
        private bool isActivated = false;
        private Image image = null;

        public CustomForm()
        {
            InitializeComponent();
            // ResizeRedraw repaints the whole client area on each resize, not just the newly
            // exposed strip.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.ResizeRedraw = true;
        this.Icon = Licensing.AppResources.earth_preferences;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            try
            {
            this.Icon = Licensing.AppResources.earth_preferences;
                base.OnLoad(e);
                // Controls holds only direct children, so buttons inside panels or group boxes are
                // never matched.
                foreach(Control ctrl in Controls)
                {
                    if (ctrl is Button)
                    {
                        // Each match reassigns, so if several buttons carry a matching name the
                        // last one in the collection wins.
                        if (ctrl.Name == Licensing.StringTable.GetString(828))
                        {
                            this.AcceptButton = (Button) ctrl;
                        }
                        else if(ctrl.Name == Licensing.StringTable.GetString(839))
                        {
                            this.CancelButton = (Button) ctrl;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Licensing.ErrorLog.Log(ex);
            }
            finally
            {
                // This runs even after a logged failure, so the application never stays on a wait
                // cursor because of this form.
                Cursor.Current = null;
                Application.UseWaitCursor= false;
                this.isActivated = true;
                this.Invalidate();
            }
        }
        void CustomForm_Activated(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        /// <summary>
        /// components stays null as built in InitializeComponent, so only the base dispose does any
        /// work here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(233, 104);
            this.Name = Licensing.StringTable.GetString(858);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Licensing.StringTable.GetString(858);
            this.Activated += new System.EventHandler(this.CustomForm_Activated);
            this.ResumeLayout(false);

        }
        private  System.ComponentModel.IContainer components = null;
    }
}

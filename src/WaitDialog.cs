/*
 * Shows a small borderless, always-on-top wait window with a message, a progress bar and a cancel
 * button. On activation it switches to the wait cursor and starts a timer whose ticks raise the
 * bar in fixed steps, never past 90. Hovering over the cancel button shows the normal cursor.
 * Clicking the button closes the window and then calls the Cancel subscribers. Painting clips the
 * form to a rounded rectangle.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Whiteboard
{
	public class WaitDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.Label text;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Timer timer;
		private System.ComponentModel.IContainer components;
		private int increment;
		private int perSec;
		private int amount;
		private CancelHandler cancelHandler;

		public WaitDialog(string loading, string cancel, double amount)
		{
			InitializeComponent();
			text.Text = loading;
			this.cancel.Text = cancel;
			// Both values are rounded to the nearest integer from the same amount; for amount 2.0,
			// increment is 2 and perSec is 3 (2 / 0.64 = 3.125).
			increment = System.Convert.ToInt32(amount);
			perSec = System.Convert.ToInt32(amount / 0.64);
		}

		/// <summary>
		/// Subscribing uses a compare-and-swap loop, so if another thread changes the handler list
		/// between the read and the exchange, the combine or remove is redone on the new list.
		/// </summary>
		public event CancelHandler Cancel
		{
			add
			{
				CancelHandler expected, current;
				current = cancelHandler;
				do
				{
					expected = current;
					current = System.Threading.Interlocked.CompareExchange<CancelHandler>(ref cancelHandler, (CancelHandler)System.Delegate.Combine(expected, value), expected);
				}
				while (current != expected);
			}
			remove
			{
				CancelHandler expected, current;
				current = cancelHandler;
				do
				{
					expected = current;
					current = System.Threading.Interlocked.CompareExchange<CancelHandler>(ref cancelHandler, (CancelHandler)System.Delegate.Remove(expected, value), expected);
				}
				while (current != expected);
			}
		}
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			this.cancel = new System.Windows.Forms.Button();
			this.text = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// cancel
			// 
			this.cancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

			this.cancel.BackColor = System.Drawing.Color.FromArgb(229, 240, 250);

			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;			
			this.cancel.Location = new System.Drawing.Point(50, 80);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(100, 25);
			this.cancel.TabIndex = 0;
			this.cancel.Text = "";
			this.cancel.Click += new System.EventHandler(this.cancel_Click);
			this.cancel.MouseEnter += new System.EventHandler(this.cancel_MouseEnter);
			this.cancel.MouseLeave += new System.EventHandler(this.cancel_MouseLeave);
			// 
			// text
			// 
			this.text.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.text.ForeColor = System.Drawing.Color.White;
			this.text.Location = new System.Drawing.Point(5, 10);
			this.text.Name = "text";
			this.text.Size = new System.Drawing.Size(190, 25);
			this.text.TabIndex = 1;
			this.text.Text = "";
			this.text.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// progressBar
			// 
			this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.progressBar.Location = new System.Drawing.Point(5, 45);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(190, 25);
			this.progressBar.Step = 1;
			this.progressBar.TabIndex = 2;
			// 
			// timer
			// 
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// WaitDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(103, 161, 219);
			this.ClientSize = new System.Drawing.Size(200, 115);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.text);
			this.Controls.Add(this.cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "WaitDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Waiting";
			this.TopMost = true;
			this.Activated += new System.EventHandler(this.WaitDialog_Activated);
			this.ResumeLayout(false);
		}

		private void WaitDialog_Activated(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			timer.Start();
		}

		private void timer_Tick(object sender, System.EventArgs e)
		{
			// The step is perSec / increment in integer division, so with increment 2 and perSec 3
			// each tick adds 1 and the bar reaches 90 after 90 ticks.
			if (amount < 90)
			{
				amount += perSec / increment;
				if (amount > 90)
				{
					amount = 90;
				}
				progressBar.Value = amount;
			}
		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			// The dialog is closed before the Cancel subscribers run.
			Close();
			if (cancelHandler != null)
			{
				cancelHandler();
			}
		}
		/// <summary>
		/// Builds a path with rounded corners of radius 8 from the form size and assigns it as the
		/// Region on every paint, so pixels outside the path are not shown.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			int radius = 8;
			int x = 0;
			int y = 0;
			Graphics g;
			int width = this.Size.Width;
			int height = this.Size.Height;

			System.Drawing.Drawing2D.GraphicsPath myPath;
			g = e.Graphics;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			myPath = new System.Drawing.Drawing2D.GraphicsPath();

			myPath.AddLine(x + radius,y,x + width - radius * 2,y);
			myPath.AddArc(x + width - radius * 2, y, radius * 2,radius * 2,270,90);
			myPath.AddLine(x + width,y + radius,x + width,y + height - radius * 2);
			myPath.AddArc(x + width - radius * 2,y + height - radius * 2 , radius * 2,radius * 2,0, 90);
			myPath.AddLine(x + width - radius * 2,y + height,x + radius,y + height);
			myPath.AddArc(x,y + height - radius * 2 , radius * 2,radius * 2,90, 90);
			myPath.AddLine(x,y + height - radius * 2,x,y + radius);
			myPath.AddArc(x,y, radius * 2,radius * 2, 180 , 90);

			myPath.CloseFigure();

			Pen pen = new Pen(Color.Transparent,1);
			g.DrawPath(pen,myPath);
			this.Region = new Region(myPath);
			pen.Dispose();
			myPath.Dispose();
			base.OnPaint(e);
		}

		private void cancel_MouseEnter(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.Default;
		}

		private void cancel_MouseLeave(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
		}
	}
}

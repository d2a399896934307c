/*
 * Fixed-dialog variant of the click-outside panel that opens modally next to a control and is
 * answered from the keyboard. The ShowDialog overloads take the control's top-right corner in
 * screen coordinates, shift the dialog so it stays on the screen, and then open it owned by the
 * control's form. The base class closes it on a non-client click outside its bounds. Enter and
 * Escape set DialogResult, which closes a modal form with OK or Cancel.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EasyCalcDialog.Form
{
	public class SelectorDialogWithCaptionBar : EasyCalcDialog.Form.OutRangeClickPanel
	{

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;		
		public SelectorDialogWithCaptionBar()
		{
			// 
			// Required for Windows Form Designer support
			//     
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectorDialogWithCaptionBar";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		}
		#endregion

		#region FORM External Function
		/// <summary>
		/// OnKeyDown
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// KeyPreview is on, so these keys reach the form before the focused control; the key
			// is still passed to the base handler afterwards.
			switch( e.KeyCode )
			{
				case System.Windows.Forms.Keys.Return:
					DialogResult = DialogResult.OK;
					e.Handled = true;
					break;
			
				case System.Windows.Forms.Keys.Escape:
					DialogResult = System.Windows.Forms.DialogResult.Cancel;
					e.Handled = true;
					break;
			}
			base.OnKeyDown ( e );
		}
		#endregion



		/// <summary>
		/// Show Dialog
		/// </summary>
		/// <param name="control">BaseControl</param>
		public virtual void ShowDialog( System.Windows.Forms.Control control )
		{
			// -1 for both coordinates means the control's top-right corner is used.
			ShowDialog( control, -1, -1 );
		}

		/// <summary>
		/// Show Dialog
		/// </summary>
		/// <param name="control">BaseControl</param>
		/// <param name="start_pos_X">Start Point X Default -1</param>
		/// <param name="start_pos_Y">Start Point Y Default -1</param>
		public virtual void ShowDialog( System.Windows.Forms.Control control ,int start_pos_X,int start_pos_Y )
		{
			// If the control is not on a form, nothing is shown.
			System.Windows.Forms.Form baseForm = control.FindForm( );
			if( baseForm != null )
			{
				//画面サイズ
				System.Drawing.Rectangle screenRectangles = Screen.FromControl( control ).Bounds;
				//ボタンの矩形領域
				Rectangle buttonRectangle = RectangleToScreen(control.Bounds);

				//ボタンの右上が初期位置
				Point top_right=new Point(control.Width,0);
				// The control-relative point (Width, 0) converted to screen coordinates, which is
				// the control's top-right corner.
				Point drawingStart=control.PointToScreen(top_right);

				int drawingStartPositionX=drawingStart.X;
				if(start_pos_X!=-1)
				{
					drawingStartPositionX=start_pos_X;
				}
				int drawingStartPositionY=drawingStart.Y;
				if(start_pos_Y!=-1)
				{
					drawingStartPositionY=start_pos_Y;
				}
				
				int drawingWidth = this.Width;
				int drawingHeight = this.Height;
				//右側が画面外だったらボタンの下にくる。
				if(drawingStartPositionX+drawingWidth>screenRectangles.Right)
				{
					// Right overflow moves the dialog left to the screen edge and down by the
					// button's height, so it sits below the button. Example: screen right 1920,
					// start X 1800, width 292 gives 2092 > 1920, so X becomes 1628. Only the
					// height of buttonRectangle is used.
					drawingStartPositionX=screenRectangles.Right-drawingWidth;
					drawingStartPositionY += buttonRectangle.Height;
				}
				//ウィンドウ表示
				//下側がボタンもしくは画面外だったら。
				if(drawingStartPositionY + drawingHeight > screenRectangles.Bottom)
				{
					// Bottom overflow then pins the dialog to the bottom edge, which can move it
					// back over the button.
					drawingStartPositionY = screenRectangles.Bottom - drawingHeight;
				}

				this.Location=new Point(drawingStartPositionX,drawingStartPositionY);
				// TopMost and the owner are set just before the modal call, which blocks until the
				// dialog closes.
				this.TopMost = true;
				base.ShowDialog( baseForm );
			}
		}
	}
}

/*
 * A modal message dialog with two text lines and a button, filled in and shown by MessageOut.
 */
namespace UpdatePlcInfo
{
  public class GuiMessage : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Label lblMsg;
    private System.Windows.Forms.Label lblMsg2;
    private System.ComponentModel.Container components = null;

    public GuiMessage()
    {
      InitializeComponent();
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing )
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GuiMessage));
      this.btnOk = new System.Windows.Forms.Button();
      this.lblMsg = new System.Windows.Forms.Label();
      this.lblMsg2 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // btnOk
      // 
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.Name = "btnOk";
      // 
      // lblMsg
      // 
      this.lblMsg.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.lblMsg, "lblMsg");
      this.lblMsg.Name = "lblMsg";
      // 
      // lblMsg2
      // 
      this.lblMsg2.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.lblMsg2, "lblMsg2");
      this.lblMsg2.Name = "lblMsg2";
      // 
      // GuiMessage
      // 
      resources.ApplyResources(this, "$this");
      this.CancelButton = this.btnOk;
      this.Controls.Add(this.lblMsg2);
      this.Controls.Add(this.lblMsg);
      this.Controls.Add(this.btnOk);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "GuiMessage";
      this.ResumeLayout(false);

    }

    public void MessageOut( string msg, string msg2 )
    {
      this.Text = UpdatePlcInfo.Resources.ConstValue.CaptionDialog;
      this.lblMsg.Text = msg;
      this.lblMsg2.Text = msg2;

      // An empty second line hides its label, moves the button up and shrinks the form by that
      // label's height; a null msg2 throws here.
      if( msg2.Length == 0 )
      {
        this.lblMsg2.Visible = false;
        this.btnOk.Top = this.btnOk.Top - this.lblMsg2.Height;
        this.Height = this.Height - this.lblMsg2.Height;
      }

      // Blocks until the user closes the dialog.
      this.ShowDialog();
    }

  }  //  public class GuiMessage : Form
}

/*
 * A Windows Forms user control that edits a dotted four-part address in four numeric text boxes,
 * with fixed dot boxes between them. Each part box's key and text handlers pass an enum index to
 * shared helpers, and the private indexer maps that index to its box. Next and Prev move focus
 * between boxes, and they set m_bMoving around the Focus call so the first box's Enter handler
 * does not select all its text. Reading Text gives each part padded to three digits. Setting Text
 * changes the boxes only when the string parses into four parts in 0..255. Resize always restores
 * the size captured at construction.
 */
namespace BradeVel.BaseClasses.EditDriver
{
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;

  /// <summary>
  /// summary for IPControl.
  /// </summary>
  public class IPControl : System.Windows.Forms.UserControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components;
    private System.Windows.Forms.TextBox txDummy;

    private System.Windows.Forms.TextBox textIpA;
    private System.Windows.Forms.TextBox textDot1;
    private System.Windows.Forms.TextBox textDot2;
    private System.Windows.Forms.TextBox textIpB;
    private System.Windows.Forms.TextBox textDot3;
    private System.Windows.Forms.TextBox textIpC;
    private System.Windows.Forms.TextBox textIpD;

    /// <summary>
    /// Captured after InitializeComponent has applied the resource size, and restored on every
    /// Resize so the control keeps that size.
    /// </summary>
    private System.Drawing.Size m_Size;
    /// <summary>
    /// True only while the code moves focus itself; textIpA_Enter checks it so those moves keep the
    /// caret or selection the code sets.
    /// </summary>
    private bool				m_bMoving;

    /// <summary>
    /// Values 0..3 index the part boxes through the indexer; enIpMax (4) is the part count, used
    /// for the array size and the loops.
    /// </summary>
    private enum enIpControl
    {
      enIpA,
      enIpB,
      enIpC,
      enIpD,

      enIpMax
    }

    public IPControl()
    {
      // This call is required by the Windows.Forms Form Designer.
      InitializeComponent();

      m_Size = new System.Drawing.Size(Size.Width,Size.Height);

      m_bMoving = false;
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IPControl));
      this.txDummy = new System.Windows.Forms.TextBox();
      this.textIpA = new System.Windows.Forms.TextBox();
      this.textDot1 = new System.Windows.Forms.TextBox();
      this.textDot2 = new System.Windows.Forms.TextBox();
      this.textIpB = new System.Windows.Forms.TextBox();
      this.textDot3 = new System.Windows.Forms.TextBox();
      this.textIpC = new System.Windows.Forms.TextBox();
      this.textIpD = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // txDummy
      // 
      this.txDummy.AccessibleDescription = resources.GetString("txDummy.AccessibleDescription");
      this.txDummy.AccessibleName = resources.GetString("txDummy.AccessibleName");
      this.txDummy.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txDummy.Anchor")));
      this.txDummy.AutoSize = ((bool)(resources.GetObject("txDummy.AutoSize")));
      this.txDummy.BackColor = System.Drawing.Color.White;
      this.txDummy.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txDummy.BackgroundImage")));
      this.txDummy.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txDummy.Dock")));
      this.txDummy.Enabled = ((bool)(resources.GetObject("txDummy.Enabled")));
      this.txDummy.Font = ((System.Drawing.Font)(resources.GetObject("txDummy.Font")));
      this.txDummy.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txDummy.ImeMode")));
      this.txDummy.Location = ((System.Drawing.Point)(resources.GetObject("txDummy.Location")));
      this.txDummy.MaxLength = ((int)(resources.GetObject("txDummy.MaxLength")));
      this.txDummy.Multiline = ((bool)(resources.GetObject("txDummy.Multiline")));
      this.txDummy.Name = "txDummy";
      this.txDummy.PasswordChar = ((char)(resources.GetObject("txDummy.PasswordChar")));
      this.txDummy.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txDummy.RightToLeft")));
      this.txDummy.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txDummy.ScrollBars")));
      this.txDummy.Size = ((System.Drawing.Size)(resources.GetObject("txDummy.Size")));
      this.txDummy.TabIndex = ((int)(resources.GetObject("txDummy.TabIndex")));
      this.txDummy.TabStop = false;
      this.txDummy.Text = resources.GetString("txDummy.Text");
      this.txDummy.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txDummy.TextAlign")));
      this.txDummy.Visible = ((bool)(resources.GetObject("txDummy.Visible")));
      this.txDummy.WordWrap = ((bool)(resources.GetObject("txDummy.WordWrap")));
      // 
      // textIpA
      // 
      this.textIpA.AccessibleDescription = resources.GetString("textIpA.AccessibleDescription");
      this.textIpA.AccessibleName = resources.GetString("textIpA.AccessibleName");
      this.textIpA.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textIpA.Anchor")));
      this.textIpA.AutoSize = ((bool)(resources.GetObject("textIpA.AutoSize")));
      this.textIpA.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textIpA.BackgroundImage")));
      this.textIpA.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textIpA.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textIpA.Dock")));
      this.textIpA.Enabled = ((bool)(resources.GetObject("textIpA.Enabled")));
      this.textIpA.Font = ((System.Drawing.Font)(resources.GetObject("textIpA.Font")));
      this.textIpA.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textIpA.ImeMode")));
      this.textIpA.Location = ((System.Drawing.Point)(resources.GetObject("textIpA.Location")));
      this.textIpA.MaxLength = ((int)(resources.GetObject("textIpA.MaxLength")));
      this.textIpA.Multiline = ((bool)(resources.GetObject("textIpA.Multiline")));
      this.textIpA.Name = "textIpA";
      this.textIpA.PasswordChar = ((char)(resources.GetObject("textIpA.PasswordChar")));
      this.textIpA.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textIpA.RightToLeft")));
      this.textIpA.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textIpA.ScrollBars")));
      this.textIpA.Size = ((System.Drawing.Size)(resources.GetObject("textIpA.Size")));
      this.textIpA.TabIndex = ((int)(resources.GetObject("textIpA.TabIndex")));
      this.textIpA.Text = resources.GetString("textIpA.Text");
      this.textIpA.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textIpA.TextAlign")));
      this.textIpA.Visible = ((bool)(resources.GetObject("textIpA.Visible")));
      this.textIpA.WordWrap = ((bool)(resources.GetObject("textIpA.WordWrap")));
      this.textIpA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textIpA_KeyDown);
      this.textIpA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textIpA_KeyPress);
      this.textIpA.TextChanged += new System.EventHandler(this.textIpA_TextChanged);
      this.textIpA.Enter += new System.EventHandler(this.textIpA_Enter);
      // 
      // textDot1
      // 
      this.textDot1.AccessibleDescription = resources.GetString("textDot1.AccessibleDescription");
      this.textDot1.AccessibleName = resources.GetString("textDot1.AccessibleName");
      this.textDot1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textDot1.Anchor")));
      this.textDot1.AutoSize = ((bool)(resources.GetObject("textDot1.AutoSize")));
      this.textDot1.BackColor = System.Drawing.Color.White;
      this.textDot1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textDot1.BackgroundImage")));
      this.textDot1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textDot1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textDot1.Dock")));
      this.textDot1.Enabled = ((bool)(resources.GetObject("textDot1.Enabled")));
      this.textDot1.Font = ((System.Drawing.Font)(resources.GetObject("textDot1.Font")));
      this.textDot1.ForeColor = System.Drawing.Color.Black;
      this.textDot1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textDot1.ImeMode")));
      this.textDot1.Location = ((System.Drawing.Point)(resources.GetObject("textDot1.Location")));
      this.textDot1.MaxLength = ((int)(resources.GetObject("textDot1.MaxLength")));
      this.textDot1.Multiline = ((bool)(resources.GetObject("textDot1.Multiline")));
      this.textDot1.Name = "textDot1";
      this.textDot1.PasswordChar = ((char)(resources.GetObject("textDot1.PasswordChar")));
      this.textDot1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textDot1.RightToLeft")));
      this.textDot1.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textDot1.ScrollBars")));
      this.textDot1.Size = ((System.Drawing.Size)(resources.GetObject("textDot1.Size")));
      this.textDot1.TabIndex = ((int)(resources.GetObject("textDot1.TabIndex")));
      this.textDot1.Text = resources.GetString("textDot1.Text");
      this.textDot1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textDot1.TextAlign")));
      this.textDot1.Visible = ((bool)(resources.GetObject("textDot1.Visible")));
      this.textDot1.WordWrap = ((bool)(resources.GetObject("textDot1.WordWrap")));
      // 
      // textDot2
      // 
      this.textDot2.AccessibleDescription = resources.GetString("textDot2.AccessibleDescription");
      this.textDot2.AccessibleName = resources.GetString("textDot2.AccessibleName");
      this.textDot2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textDot2.Anchor")));
      this.textDot2.AutoSize = ((bool)(resources.GetObject("textDot2.AutoSize")));
      this.textDot2.BackColor = System.Drawing.Color.White;
      this.textDot2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textDot2.BackgroundImage")));
      this.textDot2.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textDot2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textDot2.Dock")));
      this.textDot2.Enabled = ((bool)(resources.GetObject("textDot2.Enabled")));
      this.textDot2.Font = ((System.Drawing.Font)(resources.GetObject("textDot2.Font")));
      this.textDot2.ForeColor = System.Drawing.Color.Black;
      this.textDot2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textDot2.ImeMode")));
      this.textDot2.Location = ((System.Drawing.Point)(resources.GetObject("textDot2.Location")));
      this.textDot2.MaxLength = ((int)(resources.GetObject("textDot2.MaxLength")));
      this.textDot2.Multiline = ((bool)(resources.GetObject("textDot2.Multiline")));
      this.textDot2.Name = "textDot2";
      this.textDot2.PasswordChar = ((char)(resources.GetObject("textDot2.PasswordChar")));
      this.textDot2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textDot2.RightToLeft")));
      this.textDot2.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textDot2.ScrollBars")));
      this.textDot2.Size = ((System.Drawing.Size)(resources.GetObject("textDot2.Size")));
      this.textDot2.TabIndex = ((int)(resources.GetObject("textDot2.TabIndex")));
      this.textDot2.Text = resources.GetString("textDot2.Text");
      this.textDot2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textDot2.TextAlign")));
      this.textDot2.Visible = ((bool)(resources.GetObject("textDot2.Visible")));
      this.textDot2.WordWrap = ((bool)(resources.GetObject("textDot2.WordWrap")));
      // 
      // textIpB
      // 
      this.textIpB.AccessibleDescription = resources.GetString("textIpB.AccessibleDescription");
      this.textIpB.AccessibleName = resources.GetString("textIpB.AccessibleName");
      this.textIpB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textIpB.Anchor")));
      this.textIpB.AutoSize = ((bool)(resources.GetObject("textIpB.AutoSize")));
      this.textIpB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textIpB.BackgroundImage")));
      this.textIpB.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textIpB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textIpB.Dock")));
      this.textIpB.Enabled = ((bool)(resources.GetObject("textIpB.Enabled")));
      this.textIpB.Font = ((System.Drawing.Font)(resources.GetObject("textIpB.Font")));
      this.textIpB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textIpB.ImeMode")));
      this.textIpB.Location = ((System.Drawing.Point)(resources.GetObject("textIpB.Location")));
      this.textIpB.MaxLength = ((int)(resources.GetObject("textIpB.MaxLength")));
      this.textIpB.Multiline = ((bool)(resources.GetObject("textIpB.Multiline")));
      this.textIpB.Name = "textIpB";
      this.textIpB.PasswordChar = ((char)(resources.GetObject("textIpB.PasswordChar")));
      this.textIpB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textIpB.RightToLeft")));
      this.textIpB.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textIpB.ScrollBars")));
      this.textIpB.Size = ((System.Drawing.Size)(resources.GetObject("textIpB.Size")));
      this.textIpB.TabIndex = ((int)(resources.GetObject("textIpB.TabIndex")));
      this.textIpB.TabStop = false;
      this.textIpB.Text = resources.GetString("textIpB.Text");
      this.textIpB.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textIpB.TextAlign")));
      this.textIpB.Visible = ((bool)(resources.GetObject("textIpB.Visible")));
      this.textIpB.WordWrap = ((bool)(resources.GetObject("textIpB.WordWrap")));
      this.textIpB.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textIpB_KeyDown);
      this.textIpB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textIpB_KeyPress);
      this.textIpB.TextChanged += new System.EventHandler(this.textIpB_TextChanged);
      // 
      // textDot3
      // 
      this.textDot3.AccessibleDescription = resources.GetString("textDot3.AccessibleDescription");
      this.textDot3.AccessibleName = resources.GetString("textDot3.AccessibleName");
      this.textDot3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textDot3.Anchor")));
      this.textDot3.AutoSize = ((bool)(resources.GetObject("textDot3.AutoSize")));
      this.textDot3.BackColor = System.Drawing.Color.White;
      this.textDot3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textDot3.BackgroundImage")));
      this.textDot3.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textDot3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textDot3.Dock")));
      this.textDot3.Enabled = ((bool)(resources.GetObject("textDot3.Enabled")));
      this.textDot3.Font = ((System.Drawing.Font)(resources.GetObject("textDot3.Font")));
      this.textDot3.ForeColor = System.Drawing.Color.Black;
      this.textDot3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textDot3.ImeMode")));
      this.textDot3.Location = ((System.Drawing.Point)(resources.GetObject("textDot3.Location")));
      this.textDot3.MaxLength = ((int)(resources.GetObject("textDot3.MaxLength")));
      this.textDot3.Multiline = ((bool)(resources.GetObject("textDot3.Multiline")));
      this.textDot3.Name = "textDot3";
      this.textDot3.PasswordChar = ((char)(resources.GetObject("textDot3.PasswordChar")));
      this.textDot3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textDot3.RightToLeft")));
      this.textDot3.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textDot3.ScrollBars")));
      this.textDot3.Size = ((System.Drawing.Size)(resources.GetObject("textDot3.Size")));
      this.textDot3.TabIndex = ((int)(resources.GetObject("textDot3.TabIndex")));
      this.textDot3.Text = resources.GetString("textDot3.Text");
      this.textDot3.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textDot3.TextAlign")));
      this.textDot3.Visible = ((bool)(resources.GetObject("textDot3.Visible")));
      this.textDot3.WordWrap = ((bool)(resources.GetObject("textDot3.WordWrap")));
      // 
      // textIpC
      // 
      this.textIpC.AccessibleDescription = resources.GetString("textIpC.AccessibleDescription");
      this.textIpC.AccessibleName = resources.GetString("textIpC.AccessibleName");
      this.textIpC.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textIpC.Anchor")));
      this.textIpC.AutoSize = ((bool)(resources.GetObject("textIpC.AutoSize")));
      this.textIpC.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textIpC.BackgroundImage")));
      this.textIpC.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textIpC.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textIpC.Dock")));
      this.textIpC.Enabled = ((bool)(resources.GetObject("textIpC.Enabled")));
      this.textIpC.Font = ((System.Drawing.Font)(resources.GetObject("textIpC.Font")));
      this.textIpC.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textIpC.ImeMode")));
      this.textIpC.Location = ((System.Drawing.Point)(resources.GetObject("textIpC.Location")));
      this.textIpC.MaxLength = ((int)(resources.GetObject("textIpC.MaxLength")));
      this.textIpC.Multiline = ((bool)(resources.GetObject("textIpC.Multiline")));
      this.textIpC.Name = "textIpC";
      this.textIpC.PasswordChar = ((char)(resources.GetObject("textIpC.PasswordChar")));
      this.textIpC.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textIpC.RightToLeft")));
      this.textIpC.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textIpC.ScrollBars")));
      this.textIpC.Size = ((System.Drawing.Size)(resources.GetObject("textIpC.Size")));
      this.textIpC.TabIndex = ((int)(resources.GetObject("textIpC.TabIndex")));
      this.textIpC.TabStop = false;
      this.textIpC.Text = resources.GetString("textIpC.Text");
      this.textIpC.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textIpC.TextAlign")));
      this.textIpC.Visible = ((bool)(resources.GetObject("textIpC.Visible")));
      this.textIpC.WordWrap = ((bool)(resources.GetObject("textIpC.WordWrap")));
      this.textIpC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textIpC_KeyDown);
      this.textIpC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textIpC_KeyPress);
      this.textIpC.TextChanged += new System.EventHandler(this.textIpC_TextChanged);
      // 
      // textIpD
      // 
      this.textIpD.AccessibleDescription = resources.GetString("textIpD.AccessibleDescription");
      this.textIpD.AccessibleName = resources.GetString("textIpD.AccessibleName");
      this.textIpD.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textIpD.Anchor")));
      this.textIpD.AutoSize = ((bool)(resources.GetObject("textIpD.AutoSize")));
      this.textIpD.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textIpD.BackgroundImage")));
      this.textIpD.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textIpD.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textIpD.Dock")));
      this.textIpD.Enabled = ((bool)(resources.GetObject("textIpD.Enabled")));
      this.textIpD.Font = ((System.Drawing.Font)(resources.GetObject("textIpD.Font")));
      this.textIpD.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textIpD.ImeMode")));
      this.textIpD.Location = ((System.Drawing.Point)(resources.GetObject("textIpD.Location")));
      this.textIpD.MaxLength = ((int)(resources.GetObject("textIpD.MaxLength")));
      this.textIpD.Multiline = ((bool)(resources.GetObject("textIpD.Multiline")));
      this.textIpD.Name = "textIpD";
      this.textIpD.PasswordChar = ((char)(resources.GetObject("textIpD.PasswordChar")));
      this.textIpD.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textIpD.RightToLeft")));
      this.textIpD.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textIpD.ScrollBars")));
      this.textIpD.Size = ((System.Drawing.Size)(resources.GetObject("textIpD.Size")));
      this.textIpD.TabIndex = ((int)(resources.GetObject("textIpD.TabIndex")));
      this.textIpD.TabStop = false;
      this.textIpD.Text = resources.GetString("textIpD.Text");
      this.textIpD.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textIpD.TextAlign")));
      this.textIpD.Visible = ((bool)(resources.GetObject("textIpD.Visible")));
      this.textIpD.WordWrap = ((bool)(resources.GetObject("textIpD.WordWrap")));
      this.textIpD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textIpD_KeyDown);
      this.textIpD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textIpD_KeyPress);
      this.textIpD.TextChanged += new System.EventHandler(this.textIpD_TextChanged);
      // 
      // IPControl
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.textIpD);
      this.Controls.Add(this.textDot3);
      this.Controls.Add(this.textIpC);
      this.Controls.Add(this.textDot2);
      this.Controls.Add(this.textIpB);
      this.Controls.Add(this.textDot1);
      this.Controls.Add(this.textIpA);
      this.Controls.Add(this.txDummy);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "IPControl";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      this.Resize += new System.EventHandler(this.IPControl_Resize);
      this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Any index outside 0..3 returns null, so callers that add or subtract one rely on the first
    /// and last box checks in Next, Prev and the backspace case.
    /// </summary>
    private System.Windows.Forms.TextBox this [int iIP]
    {
      get
      {
        switch((enIpControl)iIP)
        {
          case enIpControl.enIpA:
            return textIpA;
          case enIpControl.enIpB:
            return textIpB;
          case enIpControl.enIpC:
            return textIpC;
          case enIpControl.enIpD:
            return textIpD;
        } 
        return null;
      }
    }

    public override string Text
    {
      get 
      {
        return string.Format("{0}.{1}.{2}.{3}",GetString(enIpControl.enIpA),
                                               GetString(enIpControl.enIpB),
                                               GetString(enIpControl.enIpC),
                                               GetString(enIpControl.enIpD));
      }
      set
      {
        // UInt32.Parse in SetIp throws on non-digit text or overflow; the exception is swallowed
        // here and the boxes stay as they were.
        try
        {
          SetIp(value);
        }
        catch
        {
        }
      }
    }

    private string GetString(enIpControl enIP)
    {
      UInt32 uValue = 0;
      try
      {
        // An empty box counts as 0, and text that fails conversion also falls back to 0 through
        // the catch.
        if(this[(int)enIP].Text.Length != 0)
        {
          uValue = Convert.ToUInt32(this[(int)enIP].Text,10);
        }
      }
      catch
      {
        uValue = 0;
      }
      return uValue.ToString("000");
    }

    private void SetIp(string strValue)
    {
      // Parts are collected here and written to the boxes only after all four pass, so a rejected
      // string changes nothing.
      UInt32[]	uValue = new UInt32[(int)enIpControl.enIpMax];
      int			i,
              iFind = 0;
      int			iPos = 0;
      // 記録用文字列
      string	strWork = "0";

      // At each dot the characters since the previous dot are copied in one go; after the third
      // dot, characters are appended one at a time, and the fourth part is parsed after the loop.
      for(i=0;i<strValue.Length;i++)
      {
        if(strValue[i] == '.')
        {
          if(++iFind > 3)
          {
            // ４つ以上ある
            return;
          }

          // strWork starts as "0", so "192" is parsed as "0192", which is 192, and an empty part,
          // as in "1..2.3", parses as 0 instead of throwing.
          for(int j=0;j+iPos<i;j++)
          {
            strWork += strValue[j+iPos];
          }

          // ipアドレス記録
          uValue[iFind-1] = UInt32.Parse(strWork);
          if((uValue[iFind-1] < 0) || (255 < uValue[iFind-1]))
          {
            // 範囲オーバー
            return;
          }

          // 記録用文字列クリア
          strWork   = "0";
          // 検索位置記録
          iPos      = i+1;
          continue;
        }
        else if(iFind == 3)
        {
          strWork += strValue[i];
        }
        else if(iFind > 3)
        {
          // ４つ以上ある
          return;
        }
      }

      // Fewer than three dots, for example "10.0.1", leaves the boxes unchanged.
      if(iFind < 3)
      {
        // まだ足りない
        return;
      }

      // iFind is 3 here, so this stores the fourth part.
      uValue[iFind] = UInt32.Parse(strWork);
      if((uValue[iFind] < 0) || (255 < uValue[iFind]))
      {
        // 範囲オーバー
        return;
      }

      for(i=0;i<(int)enIpControl.enIpMax;i++)
      {
        this[i].Text = uValue[i].ToString();
      }
    }

    private void IPControl_Resize(object sender, System.EventArgs e)
    {
      this.Size = m_Size;
    }

    private void textIpA_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      IPKeyPress(enIpControl.enIpA,e);
    }

    private void textIpB_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      IPKeyPress(enIpControl.enIpB,e);
    }

    private void textIpC_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      IPKeyPress(enIpControl.enIpC,e);
    }

    private void textIpD_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      IPKeyPress(enIpControl.enIpD,e);
    }

    private void IPKeyPress(enIpControl enIP, System.Windows.Forms.KeyPressEventArgs e)
    {
      // Only digits, '.' and backspace (char 8) reach the switch; every other character is
      // swallowed.
      if( (e.KeyChar < '0') || (e.KeyChar > '9'))
      {
        if((e.KeyChar != '.') && (e.KeyChar != (char)8))
        {
          e.Handled = true;
          return;
        }
      }

      switch(e.KeyChar)
      {
        // The dot is never inserted. Focus jumps to the next box with its text selected, so the
        // next digits replace it. In the last box the dot is simply dropped.
        case '.':
          e.Handled = true;
          Next(enIP, true);
          break;
        // Backspace with the caret at the start of a box and no selection deletes the last
        // character of the previous box and puts the caret at its end. In the first box the key is
        // swallowed and nothing changes. Anywhere else the box handles backspace as usual.
        case '\x0008':
          if(this[(int)enIP].SelectionStart == 0 && this[(int)enIP].SelectionLength == 0)
          {
            e.Handled = true;
            if(enIP != enIpControl.enIpA)
            {
              TextBox txPrev = this[(int)enIP-1];
              if(txPrev.Text.Length > 0)
              {
                txPrev.Text = txPrev.Text.Substring(0,txPrev.Text.Length -1);
              }
              txPrev.SelectionStart  = this[(int)enIP-1].Text.Length;
              txPrev.SelectionLength = 0;
              this.m_bMoving = true;
              txPrev.Focus();
              this.m_bMoving = false;
            }
          }
          break;
      }
    }
    private void textIpA_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      IPKeyDown(enIpControl.enIpA,e);
    }

    private void textIpB_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      IPKeyDown(enIpControl.enIpB,e);
    }

    private void textIpC_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      IPKeyDown(enIpControl.enIpC,e);
    }

    private void textIpD_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      IPKeyDown(enIpControl.enIpD,e);
    }

    private void IPKeyDown(enIpControl enIP, System.Windows.Forms.KeyEventArgs e)
    {
      switch(e.KeyCode)
      {
        // Arrow keys cross into a neighbour box only at the edge of the text, through
        // IPKeyDownLeft and IPKeyDownRight; the Prev and Next calls pass false, so the caret lands
        // on the near side instead of selecting the text.
        case Keys.Left:
          IPKeyDownLeft(enIP);
          break;
        case Keys.Right:
          IPKeyDownRight(enIP);
          break;
      }
    }

    private void IPKeyDownLeft(enIpControl enIP)
    {
      if(this[(int)enIP].SelectionLength == 0 && this[(int)enIP].SelectionStart == 0)
      {
        Prev(enIP,false);
      }
    }

    private void IPKeyDownRight(enIpControl enIP)
    {
      if(this[(int)enIP].SelectionLength == 0 && this[(int)enIP].SelectionStart == this[(int)enIP].Text.Length)
      {
        Next(enIP,false);
      }
    }

    private void textIpA_TextChanged(object sender, System.EventArgs e)
    {
      IPTextChanged(enIpControl.enIpA);
    }

    private void textIpB_TextChanged(object sender, System.EventArgs e)
    {
      IPTextChanged(enIpControl.enIpB);
    }

    private void textIpC_TextChanged(object sender, System.EventArgs e)
    {
      IPTextChanged(enIpControl.enIpC);
    }

    private void textIpD_TextChanged(object sender, System.EventArgs e)
    {
      IPTextChanged(enIpControl.enIpD);
    }

    /// <summary>
    /// A value above 255 triggers a warning built from resource strings, then the box is set to
    /// 255, for example "300" becomes "255". Text that fails to parse counts as 0 and shows no
    /// warning.
    /// </summary>
    private void IPTextChanged(enIpControl enIP)
    {
      TextBox txIP = this[(int)enIP];
      if(txIP.Text.Length > 0)
      {
        UInt32 uValue = 0;
        try
        {
          uValue = UInt32.Parse(txIP.Text);
        }
        catch
        {
          uValue = 0;
        }

        if(uValue > 255)
        {
          try
          {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("BradeVel.BaseClasses.EditDriver.Strings",System.Reflection.Assembly.GetExecutingAssembly());
            MessageBox.Show(
                      this,
                      rm.GetString("MsgRange1")+ "\n" +
                      String.Format(
                      rm.GetString("MsgRange2"),
                      String.Format(rm.GetString("RangeFormat"),"0","255")),
                      rm.GetString("TitleIP"),
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Warning);
          }
          catch
          {
          }
          finally
          {
            // The finally block runs even if loading the resource strings or showing the box
            // throws, so the value is still set to 255 and the caret is put at the start.
            txIP.Text = "255";
            this.m_bMoving = true;
            txIP.Focus();
            this.m_bMoving = false;
            txIP.SelectionStart  = 0;
            txIP.SelectionLength = 0;
          }
          return;
        }
      }
      // A box that reaches three characters with the caret at the end moves on. For example,
      // typing "192" in the first box moves focus to the second box and selects its text.
      if(txIP.Text.Length >= 3)
      {
        if(txIP.SelectionStart == txIP.Text.Length)
        {
          Next(enIP, true);
        }
      }
    }

    /// <summary>
    /// Does nothing in the last box. With bSelect the next box's text is selected; otherwise the
    /// caret goes to its start.
    /// </summary>
    private void Next(enIpControl enIP, bool bSelect)
    {
      if(enIP != enIpControl.enIpD)
      {
        this.m_bMoving = true;
        this[(int)enIP + 1].Focus();
        if(bSelect == true)
        {
          this[(int)enIP + 1].SelectAll();
        }
        else
        {
          this[(int)enIP + 1].SelectionStart  = 0;
          this[(int)enIP + 1].SelectionLength = 0;
        }
        this.m_bMoving = false;
      }
    }

    /// <summary>
    /// Does nothing in the first box. Without bSelect the caret goes to the end of the previous
    /// box's text.
    /// </summary>
    private void Prev(enIpControl enIP, bool bSelect)
    {
      if(enIP != enIpControl.enIpA)
      {
        this.m_bMoving = true;
        this[(int)enIP - 1].Focus();
        if(bSelect == true)
        {
          this[(int)enIP - 1].SelectAll();
        }
        else
        {
          this[(int)enIP - 1].SelectionStart  = this[(int)enIP-1].Text.Length;
          this[(int)enIP - 1].SelectionLength = 0;
        }
        this.m_bMoving = false;
      }
    }

    /// <summary>
    /// Only the first box has an Enter handler. Entering it by Tab or mouse selects all of its
    /// text, but a move made by the code keeps the caret that code sets.
    /// </summary>
    private void textIpA_Enter(object sender, System.EventArgs e)
    {
      if(this.m_bMoving == false)
      {
        textIpA.SelectAll();
      }
    }
  }
}

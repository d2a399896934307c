/*
 * Binds a driver's named properties to Windows Forms fields inside a user control. A subclass
 * overrides DoDataExchange to call the DDX_ helpers for each field. UpdateData(false) copies
 * stored values, or the api's defaults, into the fields, and on first load hooks Enter and Leave
 * handlers on spin and text boxes. UpdateData(true) validates the focused field and then writes
 * the fields back into the api. The m_Event table links each hooked control to its property name
 * and decides which controls are validated. GetSummary reruns the load pass with m_IsSummary set,
 * so each visible field appends a title=value pair.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

namespace BradeVel.BaseClasses.EditDriver
{
    /// <summary>
    /// DriverControl의 요약 설명입니다.
    /// </summary>
    public class DriverControl : UserControl, IDriverControl
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        ///  DriverControl에서 사용하는 DriverAPI에 대한 포인터
        /// </summary>
        protected IDriverAPIs m_api = null;
        /// <summary>
        /// DriverControl이 표시하고자 하는 속성 그룹의 이름.
        /// </summary>
        protected string m_strGroup = null;
        /// <summary>
        /// 맵의 요약 정보.
        /// </summary>
        protected string m_strSummary = "";//요약정보

        /// <summary>
        /// True only while GetSummary runs its load pass; the DDX_ load branches append to
        /// m_strSummary only when it is set.
        /// </summary>
        protected bool m_IsSummary = false;

        /// <summary>
        /// 맵의 요약정보를 만드는데 필요한 타이틀.
        /// </summary>
        public Hashtable m_TitleTbl = new Hashtable();
        /// <summary>
        /// 맵의 요갹정보에 포함되는 꼬리말
        /// 보통 단위같은 것이 여기 들어감.
        /// </summary>
        public Hashtable m_FooterTbl = new Hashtable();

        /// <summary>
        /// 스핀컨트롤와 텍스트박스의 텍스트 체인지 이벤트에 대한 이벤트 핸들링을 위해 사용되는 변수.
        /// </summary>
        public Hashtable m_Event;

        /// <summary>
        /// 메시지 텍스트를 읽어들이는데 사용되는 ResourceManager에 대한 포인터
        /// </summary>
        public ResourceManager m_rmString;

        /// <summary>
        /// Starts with no api and no group, so UpdateData returns its failure code until the
        /// DriverAPIs setter supplies an api.
        /// </summary>
        public DriverControl()
        {
            // Windows Forms Designer 지원에 필요합니다.
            InitializeComponent();

            m_api = null;
            m_strGroup = null;
            m_strSummary = "";

            m_IsSummary = false;
            // Keys are hooked NumericUpDown or TextBox controls and values are their property
            // names; an entry is added once, on a control's first load pass.
            m_Event = new Hashtable();
            m_Event.Clear();


            // The message texts used below (TitleDefault, QuestionDefault, RangeFormat, Hex,
            // MsgRange1, MsgRange2, TitleRange, MsgInput, TitleInput) are looked up in this
            // resource set.
            m_rmString = new ResourceManager("BradeVel.BaseClasses.EditDriver.Strings", Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Setting the api at once loads all fields from it and only then calls the
        /// EventSetDriverAPI hook, so an override of the hook sees the fields already filled.
        /// </summary>
        public IDriverAPIs DriverAPIs
        {
            set
            {
                m_api = value;
                UpdateData(false);
                EventSetDriverAPI();
            }

        }

        /// <summary>
        /// Hook for subclasses that runs after a new api has been set and the fields loaded; it
        /// does nothing by default.
        /// </summary>
        public virtual void EventSetDriverAPI()
        {
        }
        /// <summary>
        /// Overridable hook that returns 0 by default; the List overload below does the same.
        /// </summary>
        public virtual uint NotifyUsingAddressName(string plcName, AddressInformation[] informations)
        {
            return 0;
        }

        /// <summary>
        /// The setter reloads the fields only when the group name actually changes, but it calls
        /// ControlInitialize on every assignment.
        /// </summary>
        public virtual string Group
        {
            get
            {
                return m_strGroup;
            }
            set
            {
                if (m_strGroup != value)
                {
                    m_strGroup = value;
                    UpdateData(false);
                }
                ControlInitialize();
            }
        }

        public virtual void ControlInitialize()
        {
        }
        /// <summary>
        /// Returns 0xFFFFFFFF when no api is set, or when saving and the focused field fails
        /// validation; otherwise it passes on DoDataExchange's result. Validation comes first so
        /// that a bad entry is restored before anything is written.
        /// </summary>
        public virtual uint UpdateData(bool bSave)
        {
            if (m_api == null)
            {
                return 0xFFFFFFFF;
            }

            if (bSave)
            {
                if (ValidateFocusControl() == false)
                {
                    return 0xFFFFFFFF;
                }
            }

            return DoDataExchange(bSave);
        }
        public virtual uint NotifyUsingAddressName(string plcname, List<AddressInformation> informations)
        {
            return 0;
        }
        /// <summary>
        /// Overridable query that returns false by default.
        /// </summary>
        public virtual bool NeedObtainAddressName()
        {
            return false;
        }


        /// <summary>
        /// Subclasses override this to call the DDX_ helpers with the same bSave flag; the base
        /// exchanges nothing and returns 0.
        /// </summary>
        public virtual uint DoDataExchange(bool bSave)
        {
            return 0;
        }

        /// <summary>
        /// 현재 포커스를 가지고 있는 컨트롤을 체크해준다.
        /// 내부에서 단순히 ValidateControl을 호출하고 있으므로
        /// 특별한 이유가 없다면 ValidateControl을 오버라이딩할 것!
        /// </summary>
        /// <returns></returns>
        public virtual bool ValidateFocusControl()
        {
            // Returns true when no field has focus, so a save with nothing focused is never
            // blocked here.
            Control ctrl = GetActiveControl();

            if (ctrl == null)
            {
                return true;
            }
            return ValidateControl(ctrl);
        }

        /// <summary>
        /// 파라미터로 주어진 컨트롤에 대해 데이터 체크.
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        public virtual bool ValidateControl(Control ctrl)
        {
            if (ctrl == null)
            {
                return true;
            }

            // Only controls registered in m_Event are checked, meaning fields that have passed
            // through a DDX_Text load; any other control passes.
            if (ctrl is NumericUpDown)
            {
                if (m_Event[ctrl] != null)
                {
                    return CheckSpin(ctrl);
                }
            }
            else if (ctrl is TextBox)
            {
                if (m_Event[ctrl] != null)
                {
                    return CheckText(ctrl);
                }
            }

            return true;
        }
        public Control GetActiveControl()
        {
            return GetActiveControlHelper(this.Controls);
        }
        /// <summary>
        /// Searches depth-first, looking into each child's own children before testing the child
        /// itself, so a focused nested control is found inside its containers. A spin box is
        /// returned itself when its own edit field has the focus, so that it is validated.
        /// </summary>
        protected Control GetActiveControlHelper(Control.ControlCollection ctls)
        {
            for (int i = 0; i < ctls.Count; i++)
            {
                Control ctl = GetActiveControlHelper(ctls[i].Controls);
                if (ctl != null)
                {
                    return (ctls[i] is NumericUpDown) ? ctls[i] : ctl;
                }

                if (ctls[i].Focused == true)
                {
                    return ctls[i];
                }
            }

            return null;
        }
        #region DDX과 관련된 것들.
        //DDX과 DDV과 관련된 것들.
        /// <summary>
        /// text류의 컨트롤에 대해 데이터 교환을 해줌.
        /// </summary>
        /// <param name="bSave"></param>
        /// <param name="ctl"></param>
        /// <param name="strPropertyName"></param>
        public virtual void DDX_Text(bool bSave, Control ctl, string strPropertyName)
        {
            if (bSave == true)
            {
                //스핀컨트롤은 입력과 데이터 저장을 구분지어 준다.

                //입력
                //이니셜을 통해 체크 하고 이니셜에 대한 적절한 처리 부탁.
                if (ctl is NumericUpDown)
                {
                    // With bShowMsg false an unfinished entry such as an empty field or a trailing
                    // '.' is neither saved nor restored here; the method simply returns.
                    if (CheckSpinInput(ctl, false) == false)
                    {
                        return;
                    }

                    //여기를 들어왔다는 것은 입력 데이터는 문제가 없다는 것.
                    //데이터를 저장한다.


                    
                    NumericUpDown spnCtl = ctl as NumericUpDown;

                    try
                    {
                        string strVal = "";

                        // In hex mode the value is stored zero-padded to the digit count of
                        // Maximum: with Maximum 0xFFFF (four digits "FFFF") and value 0x1A, strCur
                        // "1A" becomes "001A".
                        if (spnCtl.Hexadecimal == true)
                        {
                            uint uiMax = (uint)spnCtl.Maximum;
                            uint MaxLen = (uint)uiMax.ToString("X").Length;

                            //spin컨트롤은 이중체크이다.
                            decimal val = (decimal)Convert.ToUInt32(ctl.Text, 16);
                            // The range is checked again against the raw text, because Text can
                            // still hold a value outside Minimum..Maximum; such a value is
                            // replaced by reloading the field from the stored property.
                            if (val > spnCtl.Maximum || val < spnCtl.Minimum)
                            {
                                //Text의 값이 0보다 작으면 여기 들어올 수 있다.
                                DDX_Text(false, ctl, strPropertyName); //복구해라..예를 들어서 0~15 인 경우에
                                                                       //-conv=고 Text에 저장되었다면 0으로 변경해준다.
                                return;
                            }

                            string strCur = ((UInt32)spnCtl.Value).ToString("X");

                            uint CurLen = (uint)strCur.Length;

                            for (; CurLen < MaxLen; CurLen++)
                            {
                                strVal += "0";
                            }
                            strVal += strCur;
                        }
                        else
                        {
                            // Decimal mode pads to the longer of the Maximum and Minimum strings:
                            // with range 0..100 MaxLen is 3, so a value of 5 is stored as "005".
                            int MaxLen = spnCtl.Maximum.ToString().Length;
                            if (spnCtl.Minimum.ToString().Length > MaxLen)
                            {
                                MaxLen = spnCtl.Minimum.ToString().Length;
                            }
                            //spin컨트롤은 이중체크이다.
                            if (Decimal.Parse(ctl.Text) > spnCtl.Maximum || Decimal.Parse(ctl.Text) < spnCtl.Minimum)
                            {
                                //Text의 값이 0보다 작으면 여기 들어올 수 있다.
                                DDX_Text(false, ctl, strPropertyName); //복구해라..예를 들어서 0~15 인 경우에
                                                                       //-conv=고 Text에 저장되었다면 0으로 변경해준다.
                                return;
                            }

                            // The padding counts the characters of Value.ToString(), so a minus
                            // sign or a decimal point in the value takes up pad width; a minus
                            // sign goes before the zeros: -5 in range -100..100 is stored as "-005".
                            int CurLen = spnCtl.Value.ToString().Length;
                            if (spnCtl.Value < 0)
                            {
                                strVal = "-";
                            }
                            for (; CurLen < MaxLen; CurLen++)
                            {
                                strVal += "0";
                            }
                            strVal += Math.Abs(spnCtl.Value).ToString();
                        }


                        // The padded string, not the decimal value, is what the property receives.
                        m_api[strPropertyName] = strVal;
                    }
                    catch
                    {
                        // Any parse or conversion failure puts the stored property back into the
                        // field instead of saving.
                        DDX_Text(false, ctl, strPropertyName);//복구해라..
                        return;
                    }
                }
                else
                {
                    // Every control that is not a spin box is saved as its raw Text, with no
                    // checking here.
                    m_api[strPropertyName] = ctl.Text;
                }
            }
            else
            {
                //저장된 값이 바뀔 경우 체크하기 위해 이벤트 처리
                if (ctl is NumericUpDown)
                {
                    // Handlers are attached only when the control is not yet in m_Event, so
                    // repeated load passes never add the same Leave or Enter handler twice.
                    if (m_Event[ctl] == null)
                    {
                        //해당 지점에 대해 이벤트 등록한다.
                        m_Event[ctl] = strPropertyName;
                        ctl.Leave += new System.EventHandler(LeaveSpin);
                        ctl.Enter += new System.EventHandler(EnterControl);
                    }
                }
                else if (ctl is TextBox)
                {
                    if (m_Event[ctl] == null)
                    {
                        //해당 지점에 대해 이벤트 등록한다.
                        m_Event[ctl] = strPropertyName;
                        ctl.Leave += new System.EventHandler(LeaveTextBox);
                        ctl.Enter += new System.EventHandler(EnterControl);
                    }
                }

                //값이 없으면 디폴트 값을 대입해준다.
                if (m_api[strPropertyName] == null)
                {
                    // A missing property is filled with the api's default and written back into
                    // the api, so a load pass can change stored data.
                    string strDef;
                    m_api.GetDefaultProperty(strPropertyName, out strDef);
                    m_api[strPropertyName] = strDef;
                }

                // If the api has no default either, the field keeps whatever text it already had.
                if (m_api[strPropertyName] == null)
                {
                    return;
                }
                // The stored value is shown as-is; the as-cast leaves null for any value that is
                // not a string.
                ctl.Text = m_api[strPropertyName] as string;


                // Hidden controls add nothing to the summary; the title key is the property name,
                // which m_TitleTbl can map to a display title.
                if (m_IsSummary == true && ctl.Visible == true)
                {
                    AddSummary(strPropertyName, ctl.Text);
                }
            }
        }

        /// <summary>
        /// Text류의 컨트롤에 대해 데이터 교환을 해줌
        /// </summary>
        /// <param name="bSave"></param>
        /// <param name="strCtl"></param>
        /// <param name="strPropertyName"></param>
        public virtual void DDX_Text(bool bSave, string strCtl, string strPropertyName)
        {
            DDX_Text(bSave, ControlGet(strCtl), strPropertyName);
        }
        /// <summary>
        /// RadioButton 컨트롤에 대한 데이터 교환
        /// </summary>
        /// <param name="bSave"></param>
        /// <param name="ctl"></param>
        /// <param name="strPropertyName"></param>
        /// <param name="strValue"></param>
        public virtual void DDX_Radio(bool bSave, Control ctl, string strPropertyName, string strValue)
        {
            // Each button of a group is exchanged with its own strValue; on save only the checked
            // one writes, so the property ends up holding the value of the checked button.
            if (bSave == true)
            {
                //Check상태인 경우만 저장
                if ((ctl as RadioButton).Checked == true)
                {
                    m_api[strPropertyName] = strValue;
                }
                return;
            }

            //분리해서 넣으면서 이렇게 만들어 주자.
            if (m_api[strPropertyName] == null)
            {
                // A missing value is filled with the default and stored, as in DDX_Text.
                m_api[strPropertyName] = GetDefaultProperty(strPropertyName);
            }

            //없을 경우.
            //처리할 방법이 없음.
            if (m_api[strPropertyName] == null)
            {
                return;
            }
            // On load only the matching button is set checked; the others are left as they are,
            // and the summary gets the button's caption as its value.
            if (m_api[strPropertyName].ToString() == strValue)
            {
                (ctl as RadioButton).Checked = true;

                if (m_IsSummary == true && ctl.Visible == true)
                {
                    AddSummary(strPropertyName, ctl.Text);
                }
            }
        }

        /// <summary>
        /// RadioButton 컨트롤에 대한 데이터 교환
        /// </summary>
        /// <param name="bSave"></param>
        /// <param name="strCtl"></param>
        /// <param name="strPropertyName"></param>
        /// <param name="strValue"></param>
        public virtual void DDX_Radio(bool bSave, string strCtl, string strPropertyName, string strValue)
        {
            DDX_Radio(bSave, ControlGet(strCtl), strPropertyName, strValue);
        }
        /// <summary>
        /// Check컨트롤에 대한 데이터 교환
        /// </summary>
        /// <param name="bSave"></param>
        /// <param name="ctl"></param>
        /// <param name="strPropertyName"></param>
        public virtual void DDX_Check(bool bSave, Control ctl, string strPropertyName)
        {
            // The property holds "1" for checked and "0" for unchecked.
            if (bSave == true)
            {
                if ((ctl as CheckBox).Checked == true)
                {
                    m_api[strPropertyName] = "1";
                }
                else
                {
                    m_api[strPropertyName] = "0";
                }
                return;
            }

            //없으면 디폴트 값을 대입해준다.
            if (m_api[strPropertyName] == null)
            {
                m_api[strPropertyName] = GetDefaultProperty(strPropertyName);
            }

            //없는 경우.
            //처리할 방법이 없음.
            if (m_api[strPropertyName] == null)
            {
                return;
            }
            // Any stored value other than "1", including "0" and "true", shows as unchecked.
            if (m_api[strPropertyName].ToString() == "1")
            {
                (ctl as CheckBox).Checked = true;
            }
            else
            {
                (ctl as CheckBox).Checked = false;
            }


            // Unlike the other helpers, the summary title here is the check box's caption rather
            // than the property name, so entries in m_TitleTbl and m_FooterTbl must be keyed by
            // that caption.
            if (m_IsSummary == true && ctl.Visible == true)
            {
                string strVal;
                if ((ctl as CheckBox).Checked == true)
                {
                    strVal = "ON";
                }
                else
                {
                    strVal = "OFF";
                }
                AddSummary(ctl.Text, strVal);
            }
        }
        /// <summary>
        /// Check컨트롤에 대한 데이터 교환
        /// </summary>
        /// <param name="bSave"></param>
        /// <param name="strCtl"></param>
        /// <param name="strPropertyName"></param>
        public virtual void DDX_Check(bool bSave, string strCtl, string strPropertyName)
        {
            DDX_Check(bSave, ControlGet(strCtl), strPropertyName);
        }
        /// <summary>
        /// 콤보 컨트롤에 대한 데이터 교환.
        /// </summary>
        /// <param name="bSave"></param>
        /// <param name="ctl"></param>
        /// <param name="strPropertyName"></param>
        public virtual void DDX_Combo(bool bSave, Control ctl, string strPropertyName, params string[] strVals)
        {
            ComboBox comboCtl = ctl as ComboBox;

            if (bSave == true)
            {
                try
                {
                    if (comboCtl.SelectedIndex >= 0 && comboCtl.SelectedIndex < strVals.Length)
                    {
                        m_api[strPropertyName] = strVals[comboCtl.SelectedIndex];
                    }
                }
                catch
                {
                }
                return;
            }

            //Default Property 대입
            if (m_api[strPropertyName] == null)
            {
                m_api[strPropertyName] = GetDefaultProperty(strPropertyName);
            }

            //값이 없는 경우..
            //처리할 방법이 없음.
            if (m_api[strPropertyName] == null)
            {
                return;
            }

            //받아온 값 검사하여 Select한다.
            int i;
            for (i = 0; i < strVals.Length; i++)
            {
                // Load searches strVals for the stored value; if it is not found the current
                // selection stays unchanged.
                if (m_api[strPropertyName].ToString() != strVals[i])
                {
                    continue;
                }

                // If the combo has fewer items than the matching index, the search stops without
                // selecting, for example when the combo has not been filled yet.
                if (comboCtl.Items.Count <= i)
                {
                    //콤보 박스가 초기화 된 상태가 아니라면. break!
                    break;
                }

                //선택 정보 업데이트.
                comboCtl.SelectedIndex = i;
                comboCtl.Refresh();

                //요약정보 만들기.
                if (m_IsSummary == true && ctl.Visible == true)
                {
                    // The summary shows the selected item's display text, not the stored value.
                    AddSummary(strPropertyName, comboCtl.SelectedItem.ToString());
                }
                break;
            }
        }

        /// <summary>
        /// 콤보 컨트롤에 대한 데이터 교환.
        /// </summary>
        /// <param name="bSave"></param>
        /// <param name="strCtl"></param>
        /// <param name="strPropertyName"></param>
        public virtual void DDX_Combo(bool bSave, string strCtl, string strPropertyName, params string[] strVals)
        {
            DDX_Combo(bSave, ControlGet(strCtl), strPropertyName, strVals);
        }
        #endregion
        /// <summary>
        /// strName을 이름으로 갖는 컨트롤에 대해 Enable을 bEnable로 설정
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="bEnable"></param>
        public virtual void ControlEnable(string strName, bool bEnable)
        {
            ControlEnableHelper(this.Controls, strName, bEnable);
        }
        /// <summary>
        /// Recurses into each child's children before comparing the child's own Name, and changes
        /// the first match it reaches.
        /// </summary>
        protected virtual bool ControlEnableHelper(Control.ControlCollection ctls, string strName, bool bEnable)
        {
            bool bRet = false;

            for (int i = 0; i < ctls.Count; i++)
            {
                if (ControlEnableHelper(ctls[i].Controls, strName, bEnable) == true)
                {
                    break;
                }

                if (ctls[i].Name == strName)
                {
                    ctls[i].Enabled = bEnable;
                    bRet = true;
                    break;
                }
            }

            return bRet;
        }
        public virtual void ControlShow(string strName, bool bShow)
        {
            ControlShowHelper(this.Controls, strName, bShow);
        }
        /// <summary>
        /// Uses the same child-first Name search as ControlEnableHelper, calling Show or Hide on
        /// the match instead of setting Enabled.
        /// </summary>
        protected virtual bool ControlShowHelper(Control.ControlCollection ctls, string strName, bool bShow)
        {
            bool bRet = false;

            for (int i = 0; i < ctls.Count; i++)
            {
                if (ControlShowHelper(ctls[i].Controls, strName, bShow) == true)
                {
                    break;
                }

                if (ctls[i].Name == strName)
                {
                    if (bShow == true)
                    {
                        ctls[i].Show();
                    }
                    else
                    {
                        ctls[i].Hide();
                    }
                    bRet = true;
                    break;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Returns null when there is no api, and otherwise whatever default the api reports for
        /// the property.
        /// </summary>
        private string GetDefaultProperty(string strPropertyName)
        {
            if(m_api == null)
            {
                return null;
            }

            string strValue;
            m_api.GetDefaultProperty(strPropertyName, out strValue);
            return strValue;
        }


        /// <summary>
        /// 현재 Group의 모든 속성에 대해 디폴트 값을 적용시킴.
        /// </summary>
        /// <returns></returns>
        public virtual uint SetDefaultValue()
        {
            //설정된 Group이 없는 경우.
            if (m_strGroup == null)
            {
                // Without a group there is no property list to enumerate, so the method fails with
                // 0xFFFFFFFF.
                return 0xFFFFFFFF;
            }

            //속성의 디폴트값 대입.
            uint uiNum;
            string strKey;

            //모든 속성에 대해 디폴트 값을 대입해준다.
            m_api.EnumPropertyCount(m_strGroup, out uiNum);
            // Walks the group's properties by index from 0 to the count the api reports, giving
            // each its default; a few "[lan]" keys are handled differently.
            for (uint i = 0; i < uiNum; ++i)
            {
                m_api.EnumProperty(m_strGroup, i, out strKey);

                // The "[lan],lantype" property is left untouched, so restoring defaults keeps its
                // current value.
                if (strKey == string.Format(@"[lan],{0}", "lantype"))
                {
                    // skip
                }
                else if (strKey == string.Format(@"[lan],{0}", "retry"))
                {
                    // "[lan],retry" is reset only when it already has a value; an unset retry
                    // stays unset.
                    if(m_api[strKey] == null)
                    {
                        continue;
                    }

                    if( m_api[string.Format(@"[lan],{0}", "lantype")] != null )
                    {
                        // When lantype is present, retry becomes 2 if lantype's text equals "1"
                        // and 0 otherwise; only when lantype is unset does retry get the api
                        // default.
                        if (m_api[string.Format(@"[lan],{0}", "lantype")].ToString() == ((byte)1).ToString() )
                        {
                            m_api[strKey] = 2;
                        }
                        else
                        {
                            m_api[strKey] = 0;
                        }
                    }
                    else
                    {
                        m_api[strKey] = GetDefaultProperty(strKey);
                    }
                }
                else
                {
                    m_api[strKey] = GetDefaultProperty(strKey);
                }
                
            }


            // The fields are reloaded so they show the restored values.
            UpdateData(false);


            return 0;
        }
        /// <summary>
        /// 현재 Group의 모든 속성에 대해 디폴트 값을 적용시킴.
        /// </summary>
        /// <returns></returns>
        public virtual uint SetDefaultValue(bool bConfirm)
        {
            return SetDefaultValue(bConfirm, m_rmString.GetString("TitleDefault"));

        }
        public virtual uint SetDefaultValue(string strTitle)
        {
            return SetDefaultValue(true, strTitle);
        }
        public virtual uint SetDefaultValue(bool bConfirm, string strTitle)
        {
            if (bConfirm == true)
            {
                // The OK/Cancel box focuses Cancel by default, and choosing Cancel returns
                // 0xFFFFFFFF without changing anything.
                if (DialogResult.Cancel == MessageBox.Show(this, m_rmString.GetString("QuestionDefault"), strTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    return 0xFFFFFFFF;
                }
            }

            return SetDefaultValue();
        }

        /// <summary>
        /// The default action for the panel: ask for confirmation under the TitleDefault title,
        /// then restore defaults.
        /// </summary>
        public virtual uint EventDefault()
        {
            return SetDefaultValue(true);
        }

        /// <summary>
        /// 현재DriverControl에 소속된 컨트롤 중,
        /// 이름이 strName으로 주어진 것을 찾아줌.
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        public Control ControlGet(string strName)
        {
            return ControlGetHelper(this.Controls, strName);
        }

        /// <summary>
        /// Searches the same way as the other helpers, children first, and returns the first
        /// control whose Name matches, or null.
        /// </summary>
        protected Control ControlGetHelper(Control.ControlCollection ctls, string strName)
        {
            for (int i = 0; i < ctls.Count; i++)
            {
                Control ctl = ControlGetHelper(ctls[i].Controls, strName);
                if (ctl != null)
                {
                    return ctl;
                }

                if (ctls[i].Name == strName)
                {
                    return ctls[i];
                }
            }

            return null;
        }

        public virtual string GetSummary()
        {
            // The summary is rebuilt from scratch on every call.
            m_strSummary = "";
            m_IsSummary = true;

            // This is a full load pass, so besides building the summary it refreshes every field
            // and may store defaults for missing properties.
            DoDataExchange(false);

            m_IsSummary = false;

            return m_strSummary;
        }

        /// <summary>
        /// Pairs are joined by commas and titles are mapped through m_TitleTbl. For example, with
        /// m_TitleTbl["baud"]="Speed" and m_FooterTbl["baud"]="bps", AddSummary("baud","9600")
        /// after an earlier pair adds ",Speed=9600bps".
        /// </summary>
        public virtual void AddSummary(string strTitle, string strValue)
        {
            if (m_strSummary.Length > 0)
            {
                m_strSummary += ",";
            }

            //타이틀 결정.
            string strDispTitle = strTitle;
            if (m_TitleTbl[strTitle] != null)
            {
                strDispTitle = m_TitleTbl[strTitle].ToString();
            }

            m_strSummary += strDispTitle + "=" + strValue;
            if (m_FooterTbl[strTitle] != null)
            {
                m_strSummary += m_FooterTbl[strTitle].ToString();
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DriverControl));
            // 
            // DriverControl
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "DriverControl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));

        }
        #endregion

        #region IDriverControl 멤버

        /// <summary>
        /// Exposes the panel itself as the Control that the interface requires.
        /// </summary>
        public Control Control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// 그냥 Close이벤트를 날려준다.
        /// </summary>
        public event System.EventHandler Closed;
        /// <summary>
        /// Raises Closed with the caller's sender and arguments when anyone has subscribed.
        /// </summary>
        protected void PerformClosed(object sender, System.EventArgs e)
        {
            if (Closed != null)
            {
                Closed(sender, e);
            }
        }
        #endregion

        public void LeaveSpin(object sender, System.EventArgs e)
        {
            //lost focus
            if ((sender is NumericUpDown) == false)
            {
                return;
            }

            // Only spin boxes registered by DDX_Text are checked on leaving.
            if (m_Event[sender] != null)
            {
                CheckSpin(sender);
            }
        }
        public virtual bool CheckSpin(object sender)
        {
            // The format check (empty text, decimal places) runs before the range check, and
            // either one failing restores the field and returns false.
            if (CheckSpinInput(sender, true) == false)
            {
                return false;
            }
            if (EventLeaveSpin(sender) == false)
            {
                return false;
            }


            return true;
        }
        public virtual bool EventLeaveSpin(object sender)
        {
            NumericUpDown spnCtl = sender as NumericUpDown;
            Control ctrl = sender as Control;

            //잘못된 숫자가 입력 되어 있는 경우.
            bool bUpd = false;
            try
            {
                // Hex text is parsed as an unsigned 32-bit number, so a minus sign or a non-hex
                // digit throws and is treated as out of range.
                if (spnCtl.Hexadecimal == true)
                {
                    decimal val = (decimal)Convert.ToUInt32(ctrl.Text, 16);
                    if (val > spnCtl.Maximum || val < spnCtl.Minimum)
                    {
                        bUpd = true;
                    }
                }
                else
                {
                    if (Decimal.Parse(ctrl.Text) > spnCtl.Maximum || Decimal.Parse(ctrl.Text) < spnCtl.Minimum)
                    {
                        bUpd = true;
                    }
                }
            }
            catch
            {
                // Text that cannot be parsed is handled like an out-of-range value.
                bUpd = true;
            }


            //적정범위를 넘어서는 경우.
            if (bUpd == true)
            {
                try
                {
                    string strMin, strMax;


                    // The limits shown in the message use the control's own base, for example "0"
                    // and "FF" for a hex spin box with range 0..255.
                    if (spnCtl.Hexadecimal == false)
                    {
                        strMin = spnCtl.Minimum.ToString();
                    }
                    else
                    {
                        strMin = ((UInt32)spnCtl.Minimum).ToString("X");
                    }

                    strMax = (spnCtl.Hexadecimal == false) ? spnCtl.Maximum.ToString() : ((UInt32)spnCtl.Maximum).ToString("X");
                    ShowRangeError(strMin, strMax, spnCtl.Hexadecimal);
                }
                catch
                {
                }
                finally
                {
                    // Runs in finally, so the field is reloaded from the stored property even if
                    // showing the message throws.
                    DDX_Text(false, ctrl, m_Event[sender].ToString());
                }
            }
            if (bUpd == false)
            {
                return true;
            }

            return false;
        }
        public virtual bool CheckSpinInput(object sender, bool bShowMsg)
        {
            NumericUpDown spnCtl = sender as NumericUpDown;
            Control ctrl = sender as Control;


            //아직 제대로 된 값이 입력되어 있지 않는 경우라면 
            bool bUpd = false;

            // Empty text is always an input error.
            if (ctrl.Text.Length == 0)
            {
                //아무것도 입력되어 있지 않은 경우
                bUpd = true;
            }
            else if (ctrl.Text.IndexOf('.') != -1)
            {
                //.을 입력했는데 .이 없으면 이니셜 시킨다.
                string strIncrement = spnCtl.Increment.ToString();
                int posIncrement = strIncrement.IndexOf('.');
                int pos = ctrl.Text.IndexOf('.');

                // A decimal point is allowed only if Increment has a fractional part, the '.' is
                // not the last character, and there are no more decimals than Increment has. With
                // Increment 0.1, "1.2" passes, "1.25" and "1." fail, and with Increment 1 any '.'
                // fails.
                if (posIncrement == -1
                    || pos == ctrl.Text.Length - 1
                    || strIncrement.Length - posIncrement < ctrl.Text.Length - pos
                    )
                {
                    bUpd = true;
                }
            }


            //잘못된 경우... 처리한다.
            if (bUpd == true)
            {
                // With bShowMsg false nothing is shown or restored and the method only reports
                // failure; DDX_Text's save path relies on this.
                if (bShowMsg == true)
                {
                    try
                    {
                        ShowInputError();
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Like the range path, this reloads the stored value in finally, whatever
                        // happens while showing the message.
                        DDX_Text(false, ctrl, m_Event[sender].ToString());
                    }
                }
            }
            if (bUpd == false)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 이벤트를 날려준다.
        /// sender는 텍스트박스.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void LeaveTextBox(object sender, System.EventArgs e)
        {
            //lost focus
            if ((sender is TextBox) == false)
            {
                return;
            }
            // Only text boxes registered in m_Event are checked when focus leaves.
            if (m_Event[sender] != null)
            {
                CheckText(sender);
            }
        }
        /// <summary>
        /// Text boxes get no built-in format or range check; validity is decided entirely by
        /// EventLeaveTextBox, which accepts everything unless overridden.
        /// </summary>
        public virtual bool CheckText(object sender)
        {
            //이벤트 처리도 해준다.
            if (EventLeaveTextBox(sender) == false)
            {
                return false;
            }

            return true;
        }
        public virtual bool EventLeaveTextBox(object sender)
        {
            return true;
        }
        public void EnterControl(object sender, System.EventArgs e)
        {
            EventEnterControl(sender);
        }
        public virtual void EventEnterControl(object sender)
        {
            Control ctrl;
            try
            {
                ctrl = sender as Control;

            }
            catch
            {
                return;
            }

            // Entering a registered spin box or text box selects its whole text, so typing
            // replaces the old value.
            if (sender is NumericUpDown)
            {
                if (m_Event[sender] != null)
                {
                    try
                    {
                        //드래그 영역을 잡아준다.
                        NumericUpDown up = sender as NumericUpDown;
                        up.Select(0, ctrl.Text.Length);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Focus is requested again in finally, even when selecting the text fails.
                        ctrl.Focus();
                    }
                }
            }
            if (sender is TextBox)
            {
                if (m_Event[sender] != null)
                {
                    try
                    {
                        TextBox txt = sender as TextBox;
                        txt.Select(0, ctrl.Text.Length);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        ctrl.Focus();
                    }
                }
            }
        }

        public string GetStringResource(string strKey)
        {
            return m_rmString.GetString(strKey);
        }
        public string GetRangeFormat()
        {
            return GetStringResource("RangeFormat");
        }


        //에러 메시지 들

        public virtual void ShowRangeError(string strMin, string strMax)
        {
            ShowRangeError(strMin, strMax, false);
        }
        public virtual void ShowRangeError(string strMin, string strMax, bool bHex)
        {
            // The RangeFormat resource is filled with the minimum as {0} and the maximum as {1};
            // the Hex resource text is appended for hexadecimal fields.
            string strRange = string.Format(GetRangeFormat(), strMin, strMax);
            if (bHex == true)
            {
                strRange += GetStringResource("Hex");
            }

            ShowRangeError(strRange);
        }
        public virtual void ShowRangeError(string strRange)
        {
            // The message is two resource lines, the second formatted with the range text.
            MessageBox.Show(this, m_rmString.GetString("MsgRange1") + "\n" +
                            string.Format(m_rmString.GetString("MsgRange2"), strRange),
                            m_rmString.GetString("TitleRange"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        public virtual void ShowInputError()
        {
            // Shown when a spin box holds empty text or too many decimals.
            MessageBox.Show(this, m_rmString.GetString("MsgInput"), m_rmString.GetString("TitleInput"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

    }

}

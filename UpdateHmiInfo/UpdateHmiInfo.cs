/*
 * Builds HmiInfo.xml beside the executable by merging every per-model XML file under
 * Targets\Models into a base catalogue. Each step is logged into a list box, which HmiPutLog later
 * writes to a timestamped file. HmiMakePath must run before the other methods because it fills the
 * path fields, and HmiFileRename must run before HmiMakeFile because it sets the blHmiExist flag
 * that decides which base file is loaded. The previous catalogue is moved aside as
 * HmiInfo_back.xml and used as the merge base unless -rebuild is given; it is deleted on success
 * or moved back on failure. For each model file, the series, model and inner_board_id values are
 * read into shared fields, SearchBaseXml picks one of three branches, and the matching add or
 * delete-then-add method edits the base document. HmiSegmentation works the other way, writing one
 * file per Series/Model pair into a Models folder.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using UpdateHmiInfo.Properties;

namespace UpdateHmiInfo
{
    public partial class UpdateHmiInfo : Form
    {
        /// <summary>
        /// 構成の定義
        /// </summary>
        private const string NODE_SERIES = "Series";
        /// <summary>
        /// Both names are placed into XPath strings and element-name lookups, so they must match
        /// the element names in the catalogue and model files exactly, including case.
        /// </summary>
        private const string NODE_MODEL = "Model";

        /// <summary>
        /// ファイル／フォルダー名定義
        /// </summary>
        private const string MAKE_FILE_NAME = "HmiInfo.xml";
        /// <summary>
        /// Name the previous catalogue is moved to. File.Move fails if the destination already
        /// exists, which is why HmiFileRename calls HmiDelBackupFile first.
        /// </summary>
        private const string BACK_FILE_NAME = "HmiInfo_back.xml";
        /// <summary>
        /// These relative paths are combined with the executable's folder in HmiMakePath. The whole
        /// Targets folder is what HmiDelTargetsFolder removes.
        /// </summary>
        private const string TARGETS_FOLDER = @"Targets";
        private const string MODELS_FOLDER = @"Targets\Models";
        /// <summary>
        /// Starting catalogue, used when no earlier HmiInfo.xml existed or when -rebuild is given.
        /// </summary>
        private const string NEW_MAKE_FILE = @"Targets\Base\NewHmi.xml";

        /// <summary>
        /// 動作定数定義
        /// </summary>
        private const int ADD_SERIES_DATA = 1;
        private const int ADD_MODEL_DATA = 2;
        private const int UPDATE_MODEL_DATA = 3;

        /// <summary>
        /// 変数定義
        /// </summary>
        private string stExePath;
        /// <summary>
        /// Absolute paths filled by HmiMakePath; they stay empty strings until it runs.
        /// </summary>
        private string stHmiInfoPath;
        private string stTargetsPath;
        private string stBackupFilePath;
        private string stBaseNewFilePath;
        private string stModelsPath;
        /// <summary>
        /// IDs of the model file currently being merged. GetHmiID sets them, and SearchBaseXml,
        /// AddModelData and the log lines read them, so they describe the file of the current loop
        /// pass.
        /// </summary>
        private string stSeriesID;
        private string stModelID;
        private string stInnerID;
        /// <summary>
        /// Set by option parsing. -d forces blSilence off and makes a later -q be ignored.
        /// </summary>
        private bool blSilence;
        private bool blRebuild;
        private bool blDebug;
        /// <summary>
        /// True once HmiFileRename has moved an existing HmiInfo.xml to the backup; it decides
        /// whether the backup becomes the merge base.
        /// </summary>
        private bool blHmiExist;


        #region UpdateHmiInfo初期化
        /// <summary>
        /// UpdateHmiInfo初期化
        /// </summary>
        internal UpdateHmiInfo()
        {
            this.Visible = false;
            InitializeComponent();
            // Fields start empty and false, so a run without -rebuild merges onto the previous
            // catalogue whenever one exists.
            blRebuild = false;
            blSilence = false;
            blDebug = false;
            blHmiExist = false;
            stExePath = "";
            stHmiInfoPath = "";
            stTargetsPath = "";
            stBackupFilePath = "";
            stBaseNewFilePath = "";
            stModelsPath = "";
            stSeriesID = "";
            stModelID = "";
            stInnerID = "";
        }
        #endregion

        #region オプション解析
        /// <summary>
        /// [ユーザー登録]オプション解析
        /// </summary>
        /// <param name="args">オプション</param>
        /// <returns>True:正常　False:異常</returns>
        internal bool HmiOptionChk(string[] args)
        {
            bool blRet = true;
            try
            {
                // With no arguments the tool only logs that it cannot run on its own. blSilence is
                // forced off so Silent_Flg reports false, and false is returned.
                if (args.Length == 0)
                {
                    this.LogListBox.Items.Add("This is a tool to make HmiInfo.xml.");
                    this.LogListBox.Items.Add("It is not possible to execute it with this tool unit.");
                    blSilence = false;
                    blRet = false;
                }
                else
                {
                    blRet = HmiOpAnalizeArgs(args);
                    if (blRet)
                    {
                        this.LogListBox.Items.Add(string.Format("Log   :Option Chek Success"));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during parsing is caught so the method returns false instead of
                // throwing to the caller.
                this.LogListBox.Items.Add(string.Format("Error : The exception was generated by Option Check.[{0}]", ex.Message));
                blRet = false;
            }
            return blRet;
        }
        /// <summary>
        /// パス作成
        /// </summary>
        /// <returns>True:正常　False:異常</returns>
        internal bool HmiMakePath()
        {
            bool blRet = true;
            try
            {
                // Every path is built from the executable's folder rather than the current
                // directory, so the result does not depend on the working directory.
                stExePath = Application.ExecutablePath;
                string stDirName = Path.GetDirectoryName(stExePath);

                stTargetsPath = Path.Combine(stDirName, TARGETS_FOLDER);
                stHmiInfoPath = Path.Combine(stDirName, MAKE_FILE_NAME);
                stBackupFilePath = Path.Combine(stDirName, BACK_FILE_NAME);
                stBaseNewFilePath = Path.Combine(stDirName, NEW_MAKE_FILE);
                stModelsPath = Path.Combine(stDirName, MODELS_FOLDER);
                this.LogListBox.Items.Add(string.Format("Log   :Make Path Success"));
            }
            catch (Exception ex)
            {
                this.LogListBox.Items.Add(string.Format("Error : The exception was generated by making path.[{0}]", ex.Message));
                blRet = false;
            }
            return blRet;
        }
        /// <summary>
        /// オプション解析
        /// </summary>
        /// <param name="args">オプション</param>
        /// <returns>True:正常　False:異常</returns>
        private bool HmiOpAnalizeArgs(string[] args)
        {
            bool blRet = true;
            // Every argument is examined even after an error, so each invalid one adds its own log
            // line. For example, '-x foo' logs two errors and returns false.
            foreach (var arg in args)
            {
                if (arg.StartsWith("-"))
                {
                    if (arg == "-rebuild")
                    {
                        blRebuild = true;
                    }
                    else if (arg == "-q")
                    {
                        // -q is ignored once -d has been seen, and a later -d turns silence back
                        // off. So both '-q -d' and '-d -q' end with blSilence false.
                        if (!blDebug)
                        {
                            blSilence = true;
                        }
                    }
                    else if (arg == "-d")
                    {
                        blDebug = true;
                        blSilence = false;
                    }
                    else
                    {
                        this.LogListBox.Items.Add("Error : An invalid argument is set.");
                        blRet = false;
                    }
                }
                else
                {
                    this.LogListBox.Items.Add("Error : An invalid argument is set.");
                    blRet = false;
                }
            }
            return blRet;
        }
        #endregion

        #region 実行環境チェック
        /// <summary>
        /// Targets階層のフォルダーが存在するかのチェック
        /// </summary>
        /// <returns>True:正常　False:異常</returns>
        internal bool HmiTargetsFolderChk()
        {
            bool blRet = true;
            // All three checks run even after one fails, so every problem is logged in one pass
            // before false is returned.
            if (!System.IO.Directory.Exists(stModelsPath))
            {
                this.LogListBox.Items.Add("Error : The [Targets\\Models] folder doesn't exist.");
                blRet = false;
            }
            else
            {
                // Any file in Models or its subfolders counts here, whatever its extension.
                // HmiMakeFile later tries to load each of them as XML.
                string[] dirs = System.IO.Directory.GetFiles(stModelsPath, "*", System.IO.SearchOption.AllDirectories);
                if (dirs.Length == 0)
                {
                    // Modelsフォルダーにファイルが存在するかのチェック
                    this.LogListBox.Items.Add("Error : The file doesn't exist in the [Targets\\Models] folder.");
                    blRet = false;
                }
            }
            if(!System.IO.File.Exists(stBaseNewFilePath))
            {
                // NewHmi.xmlが存在するかのチェック
                this.LogListBox.Items.Add("Error : The NewHmi.xml file doesn't exist.");
                blRet = false;
            }
            if (blRet)
            {
                this.LogListBox.Items.Add(string.Format("Log   :Target Folder Chek Success"));
            }
            return blRet;
        }
        /// <summary>
        /// ファイルのリネーム
        /// </summary>
        /// <returns>True:正常　False:異常</returns>
        internal bool HmiFileRename()
        {
            bool blRet = true;
            try
            {
                // With no existing HmiInfo.xml nothing is moved, blHmiExist stays false and the
                // method still succeeds, so HmiMakeFile starts from NewHmi.xml.
                if (File.Exists(stHmiInfoPath))
                {
                    // A leftover backup is deleted first because File.Move throws when the
                    // destination file exists.
                    HmiDelBackupFile();
                    File.Move(stHmiInfoPath, stBackupFilePath);
                    blHmiExist = true;
                    blRet = true;
                }
                if (blRet)
                {
                    this.LogListBox.Items.Add(string.Format("Log   :File Rename Success"));
                }
            }
            catch (IOException ex)
            {
                // Only IOException is caught. Other exceptions, such as
                // UnauthorizedAccessException, pass to the caller.
                this.LogListBox.Items.Add(string.Format("Error : The exception was generated by HmiInfo.xml Rename.[{0}]", ex.Message));
                blRet = false;
            }
            return blRet;
        }
        #endregion

        #region HmiInfo.xml作成
        /// <summary>
        /// HmiInfo.xmlを作成する
        /// </summary>
        /// <returns>True:正常　False:異常</returns>
        internal bool HmiMakeFile()
        {
            bool blRet = true;
            // Created outside the try so the finally block can save it.
            XmlDocument xmInBaseFile = new XmlDocument();
            try
            {
 
                // Xmlファイルの読み込み
                if (!HmiReadBaseXmlFile(xmInBaseFile))
                {
                    // Returning from inside the try still runs the finally block, which moves the
                    // backup back to HmiInfo.xml because blRet is false.
                    blRet = false;
                    return blRet;
                }
                // Modelsフォルダー配下の各Modelを読んでXMLファイルにセットする
                foreach (string stFileName in Directory.GetFiles(stModelsPath, "*", SearchOption.AllDirectories))
                {
                    // Each model file gets its own document, and only nodes imported from it reach
                    // the base. Files are merged in the order Directory.GetFiles returns them, so
                    // when two files share the same series, model and inner_board_id, the one
                    // processed later replaces the earlier one.
                    XmlDocument xmInModelFile = new XmlDocument();

                    // Xmlファイルの読み込み
                    if (!HmiReadModelXmlFile(xmInModelFile, stFileName))
                    {
                        blRet = false;
                        return blRet;
                    }
                    // id・inner_board_id取得
                    if (!GetHmiSeriesInfo(xmInModelFile))
                    {
                        // GetHmiSeriesInfo fails unless the file holds exactly one Series and one
                        // Model element. The whole merge stops at the first such file.
                        this.LogListBox.Items.Add(string.Format("Error : It failed in the acquisition of ID.[FileName:{0}]", stFileName));
                        blRet = false;
                        return blRet;
                    }
                    // BaseXMLを検索
                    int iRet = SearchBaseXml(xmInBaseFile);
                    // Example: if the base has Series id=A holding Model id=M1 inner_board_id=0, a
                    // file for A/M1/0 gives UPDATE_MODEL_DATA, A/M2/0 or A/M1/1 gives
                    // ADD_MODEL_DATA, and B/M1/0 gives ADD_SERIES_DATA.
                    switch (iRet)
                    {
                        case ADD_SERIES_DATA:
                            // シリーズ／モデル・inner_board_id情報を追加する
                            if (!AddSeriesData(xmInBaseFile, xmInModelFile))
                            {
                                this.LogListBox.Items.Add(string.Format("Error : It failed in the addition of series information and model information.[FileName:{0}]", stFileName));
                                blRet = false;
                                return blRet;
                            }
                            this.LogListBox.Items.Add(string.Format("Add Series : Series = {0}, Model = {1}, inner_board_id = {2}", stSeriesID, stModelID, stInnerID));
                            break;
                        case ADD_MODEL_DATA:
                            // モデル／モデル・inner_board_id情報を追加する
                            if (!AddModelData(xmInBaseFile, xmInModelFile))
                            {
                                this.LogListBox.Items.Add(string.Format("Error : It failed in the addition of model information and model information.[FileName:{0}]", stFileName));
                                blRet = false;
                                return blRet;
                            }
                            this.LogListBox.Items.Add(string.Format("Add Model : Series = {0}, Model = {1}, inner_board_id = {2}", stSeriesID, stModelID, stInnerID));
                            break;
                        // The old Model is removed before the new one is appended. The series
                        // therefore keeps a single entry for that id and inner_board_id, now
                        // placed last among its models.
                        case UPDATE_MODEL_DATA:
                            // モデル・inner_board_id情報を削除する
                            if (!DelModelData(xmInBaseFile, stSeriesID, stModelID, stInnerID))
                            {
                                this.LogListBox.Items.Add(string.Format("Error : It failed in the Delete of model information.[FileName:{0}]", stFileName));
                                blRet = false;
                                return blRet;
                            }
                            this.LogListBox.Items.Add(string.Format("Delete Model : Series = {0}, Model = {1}, inner_board_id = {2}", stSeriesID, stModelID, stInnerID));

                            // モデル・inner_board_id情報を追加する
                            if (!AddModelData(xmInBaseFile, xmInModelFile))
                            {
                                this.LogListBox.Items.Add(string.Format("Error : It failed in the addition of model information.[FileName:{0}]", stFileName));
                                blRet = false;
                                return blRet;
                            }
                            this.LogListBox.Items.Add(string.Format("Add Model : Series = {0}, Model = {1}, inner_board_id = {2}", stSeriesID, stModelID, stInnerID));
                            break;
                        default:
                            this.LogListBox.Items.Add(string.Format("Errorr : It failed in the Function [SearchBaseXml].[Return:{0}, FileName:{1}]", iRet, stFileName));
                            blRet = false;
                            return blRet;
                    }
                }
                this.LogListBox.Items.Add(string.Format("Log   :Make HmiInfo.xml Success"));

            }
            catch (XmlException ex)
            {
                this.LogListBox.Items.Add(string.Format("XML Error : The exception was generated by HmiMakeFile.[{0}]", ex.Message));
                blRet = false;
            }
            catch (Exception ex)
            {
                this.LogListBox.Items.Add(string.Format("System Error : The exception was generated by HmiMakeFile.[{0}]", ex.Message));
                blRet = false;
            }
            finally
            {
                // On success the merged document replaces HmiInfo.xml and the backup is discarded.
                // On any failure nothing is saved, and the previous catalogue, if one was moved
                // aside, is put back under its original name.
                if (blRet)
                {
                    xmInBaseFile.Save(stHmiInfoPath);
                    HmiDelBackupFile();
                    this.LogListBox.Items.Add("HmiInfo.xml Making completion");
                }
                else
                {
                    if (File.Exists(stBackupFilePath))
                    {
                        File.Move(stBackupFilePath, stHmiInfoPath);
                    }
                }
            }
            return blRet;
        }
        #region XMLファイルの読み込み
        /// <summary>
        /// Xmlファイルの読み込み
        /// </summary>
        /// <param name="xmInFile">読み込み先XMLドキュメント</param>
        /// <returns>True:正常　False:異常</returns>
        private bool HmiReadBaseXmlFile(XmlDocument xmInFile)
        {
            bool blRet = true;
            try
            {
                // Clearing the resolver keeps Load from fetching external resources such as a
                // referenced DTD.
                xmInFile.XmlResolver = null;
                // The backup is the base only when a previous catalogue existed and -rebuild is
                // not set. Otherwise the run starts from NewHmi.xml, so only its entries and the
                // current model files end up in the result.
                if (blRebuild || !blHmiExist)
                {
                    xmInFile.Load(stBaseNewFilePath);
                }
                else
                {
                    xmInFile.Load(stBackupFilePath);
                }
            }
            catch (XmlException ex)
            {
                // Only XmlException is handled here. A missing file raises a different exception,
                // which reaches the general catch in HmiMakeFile and is logged as a system error.
                this.LogListBox.Items.Add(string.Format("Error : The exception was generated by read Base xml.[{0}]", ex.Message));
                blRet = false;
            }
            return blRet;
        }
        /// <summary>
        /// Xmlファイルの読み込み
        /// </summary>
        /// <param name="stModelFilePath">XMLファイルのパス</param>
        /// <returns>True:正常　False:異常</returns>
        private bool HmiReadModelXmlFile(XmlDocument xmInFile, string stModelFilePath)
        {
            bool blRet = true;
            try
            {
                xmInFile.XmlResolver = null;
                xmInFile.Load(stModelFilePath);
            }
            catch (XmlException ex)
            {
                this.LogListBox.Items.Add(string.Format("Error : Read and failed in the [{0}] file.", stModelFilePath));
                this.LogListBox.Items.Add(string.Format("Error : The exception was generated by read Model xml file.[{0}]", ex.Message));
                blRet = false;
            }
            return blRet;
        }
        #endregion

        #region シリーズ／モデル取得処理
        /// <summary>
        /// XMLファイルのシリーズ／モデル取得
        /// </summary>
        /// <param name="xmInFile">入力XMLドキュメント(書き込み)</param>
        /// <returns>True:正常　False:異常</returns>
        private bool GetHmiSeriesInfo(XmlDocument xmInFile)
        {
            // Both lookups write into the shared ID fields, and the Model lookup runs only after
            // the Series lookup succeeds.
            bool blRet = true;
            // シリーズID取得処理
            if (!GetHmiID(xmInFile, NODE_SERIES))
            {
                blRet = false;
            }
            // モデルID取得処理
            else if (!GetHmiID(xmInFile, NODE_MODEL))
            {
                blRet = false;
            }
            return blRet;
        }
        /// <summary>
        /// Xmlファイルのシリーズ／モデル取得
        /// </summary>
        /// <param name="xmInFile">入力XMLドキュメント(書き込み)</param>
        /// <returns>True:正常　False:異常</returns>
        private bool GetHmiID(XmlDocument xmInFile, string stNodeName)
        {
            bool blRet = true;
            try
            {
                XmlElement elDoc = xmInFile.DocumentElement;
                // GetElementsByTagName searches all descendants, not just children of the root, so
                // a Series or Model element nested anywhere in the file counts toward the
                // one-occurrence rule.
                XmlNodeList xnlID = elDoc.GetElementsByTagName(stNodeName);
                // Zero matches, or more than one, are rejected because the ID fields can hold only
                // one series and one model per file.
                if (xnlID.Count != 1)
                {
                    this.LogListBox.Items.Add(string.Format("Error : The number of {0} ID included in the file is illegal.[id_number:{1}]"
                                                     , stNodeName
                                                     , xnlID.Count));
                    blRet = false;
                }
                else
                {
                    // GetAttribute returns an empty string for a missing attribute. An absent id
                    // or inner_board_id is therefore stored as empty and later matched as '' in
                    // the XPath queries.
                    XmlElement xmID = (XmlElement)xnlID.Item(0);
                    if (stNodeName == NODE_SERIES)
                    {
                        // シリーズID取得
                        stSeriesID = xmID.GetAttribute("id");
                    }
                    else if (stNodeName == NODE_MODEL)
                    {
                        // モデルID取得
                        stModelID = xmID.GetAttribute("id");
                        // モデルボードID取得
                        stInnerID = xmID.GetAttribute("inner_board_id");
                    }
                }
            }
            catch (XmlException ex)
            {
                this.LogListBox.Items.Add(string.Format("Error : The exception was generated by Get xml ID.[{0}]", ex.Message));
                blRet = false;
            }
            return blRet;
        }
        #endregion

        #region BaseXMLを検索
        /// <summary>
        /// Base XMLを検索する
        /// </summary>
        /// <param name="xmFile">入力XmlDocument</param>
        /// <returns>処理番号</returns>
        private int SearchBaseXml(XmlDocument xmFile)
        {
            // Starts as a new series and is narrowed as matches are found.
            int iRet = ADD_SERIES_DATA;

            // Only Series elements directly under the HmiInfo root are considered. The ID values
            // are placed between single quotes inside the XPath string.
            XmlNode xNode = xmFile.SelectSingleNode(string.Format("/HmiInfo/{0}[@id='{1}']", NODE_SERIES, stSeriesID));
            if (xNode != null)
            {
                iRet = ADD_MODEL_DATA;
                // The model must match both id and inner_board_id; the same id with another board
                // id counts as a new model.
                XmlNode xChildNode = xNode.SelectSingleNode(string.Format("{0}[@id='{1}'][@inner_board_id='{2}']", NODE_MODEL, stModelID, stInnerID));
                if (xChildNode != null)
                {
                    // モデルを書き変える必要あり
                    iRet = UPDATE_MODEL_DATA;
                }
            }
            return iRet;
        }
        #endregion

        #region XMLノードのコピー(作成処理)

        /// <summary>
        /// シリーズ／モデル情報のコピー
        /// </summary>
        /// <param name="xmBaseFile">Base XMLファイル</param>
        /// <param name="xmModelFile">Model XMLファイル</param>
        /// <returns>True:正常　False:異常</returns>
        private bool AddSeriesData(XmlDocument xmBaseFile, XmlDocument xmModelFile)
        {
            bool blRet = true;
            try
            {
                // LastChild of the root is what gets imported, so the Series element must be the
                // last child of the model file's root. A comment or element after it would be
                // copied instead.
                XmlNode xModelNode = xmModelFile.SelectSingleNode("/HmiInfo");
                if (xModelNode != null)
                {
                    XmlElement elDoc = xmBaseFile.DocumentElement;
                    // ImportNode with deep=true copies the node and its whole subtree into the
                    // base document, which AppendChild requires. A node still owned by another
                    // document cannot be appended directly.
                    XmlNode xNode = xmBaseFile.ImportNode(xModelNode.LastChild, true);
                    elDoc.AppendChild(xNode);
                    blRet = true;
                }
                else
                {
                    // A model file whose root element is not HmiInfo ends up here.
                    blRet = false;
                }
            }
            catch (XmlException ex)
            {
                this.LogListBox.Items.Add(string.Format("Error : The exception was generated by Add Series Data.[{0}]", ex.Message));
                blRet = false;
            }
            return blRet;
        }

        /// <summary>
        /// モデル／モデル・inner_board_id情報のコピー
        /// </summary>
        /// <param name="xmBaseFile">Base XMLファイル</param>
        /// <param name="xmModelFile">Model XMLファイル</param>
        /// <returns>True:正常　False:異常</returns>
        private bool AddModelData(XmlDocument xmBaseFile, XmlDocument xmModelFile)
        {
            bool blRet = true;
            try
            {
                // 同一シリーズを検索
                XmlNode xModelNode = xmModelFile.SelectSingleNode(string.Format("/HmiInfo/{0}[@id='{1}']", NODE_SERIES, stSeriesID));
                // The series is found again by stSeriesID in the model file, and its last child is
                // taken as the Model to copy. So the Model must be the last child of that Series.
                if (xModelNode != null)
                {
                    // 情報をコピー
                    XmlNode xSerirsNode = xmBaseFile.SelectSingleNode(string.Format("/HmiInfo/{0}[@id='{1}']", NODE_SERIES, stSeriesID));
                    XmlNode xNode = xmBaseFile.ImportNode(xModelNode.LastChild, true);
                    // For both callers SearchBaseXml has already found this series in the base,
                    // and a delete only removes a Model, so this lookup finds the node.
                    xSerirsNode.AppendChild(xNode);
                    blRet = true;
                }
                else
                {
                    blRet = false;
                }
            }
            catch (XmlException ex)
            {
                this.LogListBox.Items.Add(string.Format("Error : The exception was generated by Add Model Data.[{0}]", ex.Message));
                blRet = false;
            }
            return blRet;
        }

        /// <summary>
        /// モデル／モデル・inner_board_id情報を削除
        /// </summary>
        /// <param name="xmBaseFile">Base XMLファイル</param>
        /// <param name="stSeriesID">複製したいシリーズID文字列</param>
        /// <param name="stModelID">複製したいモデルID文字列</param>
        /// <param name="stInnerID">複製したいボードID文字列</param>
        /// <returns>True:正常　False:異常</returns>
        private bool DelModelData(XmlDocument xmBaseFile, string stSeriesID, string stModelID, string stInnerID)
        {
            bool blRet = true;
            try
            {
                // 同一シリーズを検索
                XmlNode xSerirsNode = xmBaseFile.SelectSingleNode(string.Format("/HmiInfo/{0}[@id='{1}']", NODE_SERIES, stSeriesID));
                // The parameters hide the ID fields of the same names. HmiMakeFile passes those
                // fields in, so the values are the same.
                if (xSerirsNode != null)
                {
                    // 同一modelを検索
                    XmlNode xModelNode = xSerirsNode.SelectSingleNode(string.Format("{0}[@id='{1}'][@inner_board_id='{2}']", NODE_MODEL, stModelID, stInnerID));
                    if (xModelNode != null)
                    {
                        // Only the first Model matching both id and inner_board_id is removed.
                        xSerirsNode.RemoveChild(xModelNode);
                    }
                    else
                    {
                        // Returns false when the series or model is absent, which HmiMakeFile
                        // treats as a failed merge.
                        blRet = false;
                    }
                }
                else
                {
                    blRet = false;
                }
            }
            catch (XmlException ex)
            {
                this.LogListBox.Items.Add(string.Format("Error : The exception was generated by Delete Model Data.[{0}]", ex.Message));
                blRet = false;
            }
            return blRet;
        }
        #endregion
        #endregion

        /// <summary>
        /// ログを吐く
        /// </summary>
        internal void HmiPutLog()
        {
            try
            {
                System.DateTime dt = System.DateTime.Now;
                // Date and time parts are joined without zero padding. For example, month 3 and
                // day 14 appear as 314, and hour 9 appears as 9.
                string stDate = dt.Year.ToString() + dt.Month.ToString() + dt.Day.ToString() + "_" + dt.Hour.ToString() + dt.Minute.ToString() + dt.Second.ToString();
                // A new log file is created per call, in the executable's folder.
                string stLogFile = "HmiInfo" + stDate + ".log";
                string stFilePath = Path.GetDirectoryName(Application.ExecutablePath);
                string stLog = "";

                stFilePath = Path.Combine(stFilePath, stLogFile);

                StreamWriter sw = new StreamWriter(stFilePath);

                // Every list box line, including errors logged earlier, is joined with CRLF.
                // WriteLine then adds one more line break at the end.
                for (int i = 0; i < this.LogListBox.Items.Count; i++)
                {
                    stLog += this.LogListBox.Items[i] + "\r\n";
                }

                sw.WriteLine(stLog);
                sw.Flush();
                sw.Close();
            }
            catch (IOException ex)
            {
                // Only IOException is handled. The error line reaches the list box but not any
                // file.
                this.LogListBox.Items.Add(string.Format("Error : The exception was generated by Put log File.[{0}]", ex.Message));
            }
        }
        /// <summary>
        /// Silenceオプションの検出
        /// </summary>
        public bool Silent_Flg
        {
            get
            {
                // Reflects the latest handling of -q, -d or -segmentation; it is false when no
                // arguments were given.
                return blSilence;
            }
        }
        /// <summary>
        /// Debugオプション(-d, -segmentation)の検出
        /// </summary>
        internal bool Debug_Flg
        {
            get
            {
                return blDebug;
            }
        }
        /// <summary>
        /// Targets階層を削除する
        /// </summary>
        internal void HmiDelTargetsFolder()
        {
            try
            {
                if (System.IO.Directory.Exists(stTargetsPath))
                {
                    DirectoryInfo dirInfo = new System.IO.DirectoryInfo(stTargetsPath);
                    // Read-only flags are cleared first because a recursive Directory.Delete fails
                    // on read-only files.
                    RemoveReadonlyAttribute(dirInfo);
                    Directory.Delete(stTargetsPath, true);
                    this.LogListBox.Items.Add("Delete : Targets foldar");
                }
            }
            catch (Exception ex)
            {
                this.LogListBox.Items.Add(string.Format("Error : The exception was generated by Delete Targets Foldar.[{0}]", ex.Message));
            }
        }
        /// <summary>
        /// バックアップファイルを削除する
        /// </summary>
        internal void HmiDelBackupFile()
        {
            try
            {
                if (System.IO.File.Exists(stBackupFilePath))
                {
                    // The XOR clears only the ReadOnly bit, which the check has just shown to be
                    // set, and leaves other attributes unchanged. File.Delete fails on a read-only
                    // file.
                    System.IO.FileInfo info = new System.IO.FileInfo(stBackupFilePath);
                    // Readonly属性があるかどうかを調べる
                    if ((info.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        // Readonly属性を削除
                        File.SetAttributes(stBackupFilePath, File.GetAttributes(stBackupFilePath) ^ FileAttributes.ReadOnly);
                    }
                    System.IO.File.Delete(stBackupFilePath);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. A backup that cannot be deleted makes the following
                // File.Move in HmiFileRename throw.
                this.LogListBox.Items.Add(string.Format("Error : The exception was generated by Delete Backup File.[{0}]", ex.Message));
            }

        }
        /// <summary>
        /// フォルダ以下のファイルをすべて読み取り専用属性を削除する
        /// </summary>
        /// <param name="dirInfo">フォルダ情報</param>
        internal void RemoveReadonlyAttribute(System.IO.DirectoryInfo dirInfo)
        {
            //フォルダに読み取り専用属性がある時は、削除する
            if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // Setting Normal replaces every attribute, so hidden or archive flags are dropped
                // along with ReadOnly.
                dirInfo.Attributes = FileAttributes.Normal;
            }
            //フォルダ内のすべてのファイルに対して処理をする
            foreach (System.IO.FileInfo fileInfo in dirInfo.GetFiles())
            {
                //ファイルに読み取り属性がある時は、削除する
                if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    fileInfo.Attributes = FileAttributes.Normal;
                }
            }
            //サブ フォルダがある場合は、再帰を使用して処理をする
            foreach (System.IO.DirectoryInfo subDirInfo in dirInfo.GetDirectories())
            {
                // Recursion reaches every subfolder depth.
                RemoveReadonlyAttribute(subDirInfo);
            }
        }
        /// <summary>
        /// [モデル登録]オプション解析
        /// </summary>
        /// <param name="args">オプション</param>
        /// <returns>True:分割指定あり　False:分割指定なし</returns>
        internal bool HmiSegmentationOpChk(string[] args)
        {
            // Returns true at the first -segmentation and ignores every other argument, including
            // ones HmiOpAnalizeArgs would reject. Debug is set and silence cleared, as with -d.
            bool blRet = false;
            if (args.Length != 0)
            {
                foreach (var arg in args)
                {
                    if (arg.StartsWith("-"))
                    {
                        if (arg == "-segmentation")
                        {
                            blRet = true;
                            blDebug = true;
                            blSilence = false;
                            break;
                        }
                    }
                }
            }
            return blRet;
        }
        /// <summary>
        /// HmiInfoをユニタリティ単位に分割する
        /// </summary>
        internal void HmiSegmentation()
        {
            string stDir = "";
            string stModelID = "";
            string stModelName = "";
            string stInnerID = "";
            string stFileName = "";
            string stFilePath = "";
            string stSegInfoPath = "";
            string stSeriesID = "";
            int iIndex = 0;
            int iSerIndex = 0;
            int iModelIndex = 0;
            int iInnerIndex = 0;

            // Output goes to a Models folder directly beside the executable, not to
            // Targets\Models. CreateDirectory does nothing if the folder already exists.
            stDir = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Models");
            try
            {
                XmlDataDocument xmBaseFile = new XmlDataDocument();
                xmBaseFile.XmlResolver = null;
                stFilePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), MAKE_FILE_NAME);

                if (File.Exists(stFilePath))
                {
                    xmBaseFile.Load(stFilePath);
                }
                else
                {
                    this.LogListBox.Items.Add("Error : Not Exist HmiInfo.xml");
                    return;
                }

                Directory.CreateDirectory(stDir);

                // シリーズIDでループ
                string stXmlPath = string.Format("/HmiInfo/{0}", NODE_SERIES);
                // The outer loops only count positions. iIndex numbers the Series elements, and
                // iModelIndex numbers the Model elements within the current Series.
                XmlNodeList nodes = xmBaseFile.SelectNodes(stXmlPath);

                foreach (XmlNode node in nodes)
                {
                    XmlElement el = (XmlElement)node;
                    // シリーズID取得
                    stSeriesID = el.GetAttribute("id");
                    // 各情報初期化
                    iModelIndex = 0;
                    // モデルボードIDでループ
                    XmlNodeList nodeModel = node.SelectNodes(NODE_MODEL);
                    foreach (XmlNode nm in nodeModel)
                    {
                        // 各情報初期化
                        stModelID = "";
                        stModelName = "";
                        stInnerID = "";
                        iSerIndex = 0;
                        // HmiInfo.xmlの入力
                        XmlDataDocument xmSegmentationFile = new XmlDataDocument();
                        // HmiInfo.xml is loaded again for every model, so each output starts from
                        // a full copy that is then pruned.
                        xmSegmentationFile.XmlResolver = null;
                        if (File.Exists(stFilePath))
                        {
                            xmSegmentationFile.Load(stFilePath);
                        }
                        else
                        {
                            this.LogListBox.Items.Add("Error : Not Exist HmiInfo.xml");
                            return;
                        }
                        XmlNode parentNode = xmSegmentationFile.SelectSingleNode("/HmiInfo");

                        string stSerialXmlPath = string.Format("/HmiInfo/{0}", NODE_SERIES);
                        XmlNodeList inodes = xmSegmentationFile.SelectNodes(stSerialXmlPath);
                        foreach (XmlNode inode in inodes)
                        {
                            // Series elements in the fresh copy are counted in document order,
                            // which matches xmBaseFile. So iSerIndex equals iIndex only for the
                            // Series being exported, and every other Series is removed from the
                            // root.
                            if (iSerIndex != iIndex)
                            {
                                // シリーズノード以外削除
                                parentNode.RemoveChild(inode);
                            }
                            else
                            {
                                // 各情報初期化
                                iInnerIndex = 0;
                                // ノード以下の情報入力
                                XmlNodeList inodeModel = inode.SelectNodes(NODE_MODEL);
                                foreach (XmlNode imnn in inodeModel)
                                {
                                    // Inside the kept Series, the same counting keeps only the
                                    // Model at position iModelIndex; other child elements stay.
                                    // Example: for the second Model of the first Series, iIndex is
                                    // 0 and iModelIndex is 1, so all other Series and every Model
                                    // except index 1 are removed.
                                    if (iModelIndex != iInnerIndex)
                                    {
                                        // モデルノード以外削除
                                        inode.RemoveChild(imnn);
                                    }
                                    else
                                    {
                                        XmlElement elm = (XmlElement)imnn;
                                        // モデルID
                                        stModelID = elm.GetAttribute("id");
                                        // モデル名
                                        stModelName = elm.GetAttribute("name");
                                        // ボードID
                                        stInnerID = elm.GetAttribute("inner_board_id");
                                        // The display name is reduced for use in a file name: '/'
                                        // and '-' are dropped, '(' becomes '_' and ')' is dropped.
                                        // So 'AB-12(W)' becomes 'AB12_W'.
                                        stModelName = stModelName.Replace("/", "");
                                        stModelName = stModelName.Replace("-", "");
                                        stModelName = stModelName.Replace("(", "_");
                                        stModelName = stModelName.Replace(")", "");
                                    }
                                    iInnerIndex++;
                                }

                            }
                            iSerIndex++;
                        }

                        // The file name combines series id, model id, inner_board_id and the
                        // cleaned name, for example A_M1_0_AB12_W.xml.
                        string stSegInfoFName = "{0}_{1}_{2}_{3}.xml";

                        stFileName = string.Format(stSegInfoFName, stSeriesID, stModelID, stInnerID, stModelName);
                        stSegInfoPath = Path.Combine(stDir, stFileName);

                        xmSegmentationFile.Save(stSegInfoPath);
                        // Advances to the next Model position in the current Series; iModelIndex
                        // resets when the next Series starts.
                        iModelIndex++;
                    }
                    iIndex++;
                }

            }
            catch (XmlException ex)
            {
                this.LogListBox.Items.Add(string.Format("Error : The exception was generated by HmiInfo.xml Segmentation.[{0}]", ex.Message));
            }
            this.LogListBox.Items.Add(string.Format("Log   :HmiSegmentation Success"));
        }
    }
}

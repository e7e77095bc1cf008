/*
 * A TextBox that captures a key combination as a hotkey instead of text. Key presses are recorded
 * on key-down, shown as a modifier-plus-key string, and checked on release against a table of
 * reserved combinations and a few built-in rules. A combination is validated once every modifier
 * is released, and HotkeyPressed fires if it passes. A set of bare "system" keys instead drives
 * the Enter, Clear, Cancel and Tab events or is re-mapped to Alt plus the key. mHotkey holds the
 * combination being edited and mLastHotkey the last accepted one, which Escape restores; mValidKey
 * records the latest outcome and errors appear through an ErrorProvider.
 */
namespace SolleNix {
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;


    /// <summary>
    /// Results reach callers through five events and the Hotkey property; Text only displays the
    /// current combination.
    /// </summary>
    public class HotKeyControl : TextBox {
        /// <summary>
        /// The built-in ids are negative and serve as keys into mGenericErrorMessages;
        /// SetGenericErrorMessage rejects negative identifiers, and None has no message entry.
        /// </summary>
        public enum ErrorMessageID {
            None = -1,
            ModifierNeeded = -2,
            ShiftFunctionKey = -3,
            KeyReservedForWindowsFunction = -4
        };
        /// <summary>
        /// Each event has its own delegate type: hotkey and clear pass a KeyEventArgs, while
        /// cancel, enter and tab pass a plain EventArgs.
        /// </summary>
        public delegate void ProcessHotkeyPress(object sender, KeyEventArgs e);
        public delegate void ProcessClearOperation(object sender, KeyEventArgs e);
        public delegate void ProcessCancelOperation(object sender, EventArgs e);
        public delegate void ProcessEnterOperation(object sender, EventArgs e);
        public delegate void ProcessTabOperation(object sender, EventArgs e);

        private ProcessHotkeyPress mHotkeyPressed;
        /// <summary>
        /// Add and remove lock on the control instance; the four events below repeat the same
        /// pattern with their own backing field.
        /// </summary>
        public event ProcessHotkeyPress HotkeyPressed {
            add {
                lock(this) {
                    mHotkeyPressed += value;
                }
            }
            remove {
                lock(this) {
                    mHotkeyPressed -= value;
                }
            }
        }
        /// <summary>
        /// Called from KeyUp with a fresh copy of mHotkey, and only after Validate has accepted it.
        /// </summary>
        protected void OnHotkeyPress(KeyEventArgs e) {
            if (mHotkeyPressed != null) {
                mHotkeyPressed(this, e);
            }
        }

        private ProcessClearOperation mClearOperation;
        public event ProcessClearOperation ClearOperation {
            add {
                lock(this) {
                    mClearOperation += value;
                }
            }
            remove {
                lock(this) {
                    mClearOperation -= value;
                }
            }
        }
        /// <summary>
        /// Called for Back or Delete after the optional reset, always with Keys.None as its
        /// argument.
        /// </summary>
        protected void OnClearOperation(KeyEventArgs e) {
            if (mClearOperation != null) {
                mClearOperation(this, e);
            }
        }

        private ProcessCancelOperation mCancelOperation;
        public event ProcessCancelOperation CancelOperation {
            add {
                lock(this) {
                    mCancelOperation += value;
                }
            }
            remove {
                lock(this) {
                    mCancelOperation -= value;
                }
            }
        }
        /// <summary>
        /// Called for Escape, after the hotkey has optionally been restored to mLastHotkey.
        /// </summary>
        protected void OnCancelOperation(EventArgs e) {
            if (mCancelOperation != null) {
                mCancelOperation(this, e);
            }
        }

        private ProcessEnterOperation mEnterOperation;
        public event ProcessEnterOperation EnterOperation {
            add {
                lock(this) {
                    mEnterOperation += value;
                }
            }
            remove {
                lock(this) {
                    mEnterOperation -= value;
                }
            }
        }
        /// <summary>
        /// Called for Return after Validate, whether or not validation passed.
        /// </summary>
        protected void OnEnterOperation(EventArgs e) {
            if (mEnterOperation != null) {
                mEnterOperation(this, e);
            }
        }

        private ProcessTabOperation mTabOperation;
        public event ProcessTabOperation TabOperation {
            add {
                lock(this) {
                    mTabOperation += value;
                }
            }
            remove {
                lock(this) {
                    mTabOperation -= value;
                }
            }
        }
        /// <summary>
        /// Called for a bare Tab; the control leaves the hotkey unchanged for it.
        /// </summary>
        protected void OnTabOperation(EventArgs e) {
            if (mTabOperation != null) {
                mTabOperation(this, e);
            }
        }

        /// <summary>
        /// HandleErrors decides whether Validate shows its message in the error provider.
        /// HandleClear decides whether Back and Delete reset the hotkey before their event fires,
        /// and HandleAbort does the same for Escape.
        /// </summary>
        private bool mHandleErrors=true;
        private bool mHandleKeyPress=true;
        private bool mHandleAbort=true;
        private bool mHandleClear=true;
        /// <summary>
        /// Starts true. KeyDown sets it false, and only Validate or ClearHotkey set it again, so it
        /// stays false while a combination is being typed.
        /// </summary>
        private bool mValidKey=true;
        private bool mModifiersNeeded=true;
        /// <summary>
        /// mHotkey is the combination being edited. mLastHotkey is the last accepted one, set by
        /// the Hotkey setter or when focus leaves with a valid key, and Escape restores it.
        /// </summary>
        private KeyEventArgs mHotkey=new KeyEventArgs(Keys.None);
        private KeyEventArgs mLastHotkey=new KeyEventArgs(Keys.None);
        /// <summary>
        /// mKeySymbols maps Keys to display text. mErrorMessages maps a full KeyData value to an
        /// ErrorMessageID, an int generic id or a literal message string. mGenericErrorMessages
        /// maps those ids to text. mSystemKeys marks the bare keys handled by HandleSystemKey.
        /// </summary>
        private Hashtable mKeySymbols=new Hashtable();
        private Hashtable mErrorMessages=new Hashtable();
        private Hashtable mGenericErrorMessages=new Hashtable();
        private Hashtable mSystemKeys=new Hashtable();
        private ErrorProvider errorProvider;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent runs first because it creates errorProvider and wires the key
        /// handlers. ClearHotkey runs before InitKeySymbols, so the first text shown for Keys.None
        /// comes from the enum name rather than the Key.None string.
        /// </summary>
        public HotKeyControl() {
            InitializeComponent();
            ClearHotkey();
            AcceptsTab=true;
            InitKeySymbols();
            InitErrorMessages();
            InitSystemKeys();
        }

        /// <summary>
        /// Read-only; it reflects the latest Validate, KeyDown or ClearHotkey.
        /// </summary>
        public bool ValidKey {
            get { return mValidKey; }
        }

        public bool HandleErrors {
            get { return mHandleErrors; }
            set { mHandleErrors=value; }
        }

        public bool HandleKeyPress {
            get { return mHandleKeyPress; }
            set { mHandleKeyPress=value; }
        }

        public bool HandleAbort {
            get { return mHandleAbort; }
            set { mHandleAbort=value; }
        }

        public bool HandleClear {
            get { return mHandleClear; }
            set { mHandleClear=value; }
        }

        /// <summary>
        /// Builds the display text: modifier names in Ctrl, Alt, Shift order, then the key's
        /// symbol, or its enum name if it has no symbol, with no separator added. A bare modifier
        /// shows only the modifier part. Example: Keys.D5 | Control | Shift gives the Key.Ctrl
        /// text, the Key.Shift text, then "5"; Keys.F5 alone gives "F5".
        /// </summary>
        public string GetHotkeyString(KeyEventArgs key) {
            string retVal="";
            retVal=GetModifierString(key);
            if (!IsModKey(key)) {
                string tempStr="";
                if (mKeySymbols.ContainsKey(key.KeyCode)) {
                    tempStr=(string)mKeySymbols[key.KeyCode];
                } else {
                    tempStr=key.KeyCode.ToString();
                }
                retVal+=tempStr;
            }
            return retVal;
        }

        /// <summary>
        /// Digits, numpad operators and OEM punctuation get literal characters. Add throws on a key
        /// that is already present, so this runs once, before any SetKeySymbol call.
        /// </summary>
        private void InitKeySymbols() {
            mKeySymbols.Add(Keys.D0, "0");
            mKeySymbols.Add(Keys.D1, "1");
            mKeySymbols.Add(Keys.D2, "2");
            mKeySymbols.Add(Keys.D3, "3");
            mKeySymbols.Add(Keys.D4, "4");
            mKeySymbols.Add(Keys.D5, "5");
            mKeySymbols.Add(Keys.D6, "6");
            mKeySymbols.Add(Keys.D7, "7");
            mKeySymbols.Add(Keys.D8, "8");
            mKeySymbols.Add(Keys.D9, "9");
            mKeySymbols.Add(Keys.Decimal, ".");
            mKeySymbols.Add(Keys.Add, "+");
            mKeySymbols.Add(Keys.Subtract, "-");
            mKeySymbols.Add(Keys.Multiply, "*");
            mKeySymbols.Add(Keys.Divide, "/");
            mKeySymbols.Add(Keys.OemBackslash, "\\");
            mKeySymbols.Add(Keys.OemCloseBrackets, "]");
            mKeySymbols.Add(Keys.Oemcomma, ",");
            mKeySymbols.Add(Keys.OemMinus, "-");
            mKeySymbols.Add(Keys.OemOpenBrackets, "[");
            mKeySymbols.Add(Keys.OemPeriod, ".");
            mKeySymbols.Add(Keys.OemPipe, "|");
            mKeySymbols.Add(Keys.Oemplus, "+");
            mKeySymbols.Add(Keys.OemQuestion, "?");
            mKeySymbols.Add(Keys.OemQuotes, "\"");
            mKeySymbols.Add(Keys.OemSemicolon, ";");
            mKeySymbols.Add(Keys.Oemtilde, "~");
            // Modifier names and the Keys.None label are looked up by name through
            // StaticManagers.StringManager rather than written here.
            string str=StaticManagers.StringManager.GetString("Key.Ctrl");
            mKeySymbols.Add(Keys.ControlKey, str);
            str=StaticManagers.StringManager.GetString("Key.Alt");
            mKeySymbols.Add(Keys.Menu, str);
            str=StaticManagers.StringManager.GetString("Key.Shift");
            mKeySymbols.Add(Keys.ShiftKey, str);
            str=StaticManagers.StringManager.GetString("Key.None");
            mKeySymbols.Add(Keys.None, str);
        }

        /// <summary>
        /// Stores the three built-in messages under their ErrorMessageID values; Validate reads
        /// them for rule failures and for keys registered with SetKeyErrorMessage(Keys).
        /// </summary>
        private  void InitErrorList() {
            string str=StaticManagers.StringManager.GetString("GenericError.ModifierNeeded");
            mGenericErrorMessages.Add(ErrorMessageID.ModifierNeeded, str);
            str=StaticManagers.StringManager.GetString("GenericError.ShiftFunctionKey");
            mGenericErrorMessages.Add(ErrorMessageID.ShiftFunctionKey, str);
            str=StaticManagers.StringManager.GetString("GenericError.KeyReservedForWindowsFunction");
            mGenericErrorMessages.Add(ErrorMessageID.KeyReservedForWindowsFunction, str);
        }

        /// <summary>
        /// Every combination registered here gets KeyReservedForWindowsFunction. Entries are
        /// written with the indexer, so a combination listed more than once simply sets the same
        /// entry again.
        /// </summary>
        private  void InitErrorMessages() {
            InitErrorList();
            
            //  Windows native keys and other conflicts
            SetKeyErrorMessage(Keys.Left);
            SetKeyErrorMessage(Keys.LButton | Keys.MButton | Keys.Space | Keys.Control);
            SetKeyErrorMessage(Keys.Right);
            SetKeyErrorMessage(Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Control);
            SetKeyErrorMessage(Keys.Up);
            SetKeyErrorMessage(Keys.RButton | Keys.MButton | Keys.Space | Keys.Control);
            SetKeyErrorMessage(Keys.Down);
            SetKeyErrorMessage(Keys.Back | Keys.Space | Keys.Control);
            SetKeyErrorMessage(Keys.Home);
            SetKeyErrorMessage(Keys.MButton | Keys.Space | Keys.Control);
            SetKeyErrorMessage(Keys.End);
            SetKeyErrorMessage(Keys.LButton | Keys.RButton | Keys.Space | Keys.Control);
            SetKeyErrorMessage(Keys.Prior);
            SetKeyErrorMessage(Keys.LButton | Keys.Space | Keys.Control);
            SetKeyErrorMessage(Keys.Next);
            SetKeyErrorMessage(Keys.RButton | Keys.Space | Keys.Control);
            SetKeyErrorMessage(Keys.Tab);
            SetKeyErrorMessage(Keys.LButton | Keys.Back | Keys.Control);
            SetKeyErrorMessage(Keys.C | Keys.Control);
            SetKeyErrorMessage(Keys.O | Keys.Control);
            SetKeyErrorMessage(Keys.P | Keys.Control);
            SetKeyErrorMessage(Keys.S | Keys.Control);
            SetKeyErrorMessage(Keys.V | Keys.Control);
            SetKeyErrorMessage(Keys.X | Keys.Control);
            SetKeyErrorMessage(Keys.Z | Keys.Control);
            SetKeyErrorMessage(Keys.F1);
            SetKeyErrorMessage(Keys.F1 | Keys.Shift);
            SetKeyErrorMessage(Keys.F10 | Keys.Shift);
            SetKeyErrorMessage(Keys.Space);
            SetKeyErrorMessage(Keys.LButton | Keys.MButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Alt);
            SetKeyErrorMessage(Keys.Subtract | Keys.Alt);
            SetKeyErrorMessage(Keys.LButton | Keys.MButton | Keys.Back | Keys.Alt);
            SetKeyErrorMessage(Keys.LButton | Keys.MButton | Keys.Back | Keys.Alt);
            SetKeyErrorMessage(Keys.F4 | Keys.Alt);
            SetKeyErrorMessage(Keys.F6 | Keys.Alt);
            SetKeyErrorMessage(Keys.MButton | Keys.Back | Keys.Space | Keys.Alt);
            SetKeyErrorMessage(Keys.Snapshot);
            SetKeyErrorMessage(Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Control);
            SetKeyErrorMessage(Keys.F6 | Keys.Control);
            SetKeyErrorMessage(Keys.LButton | Keys.Back | Keys.Control);
            SetKeyErrorMessage(Keys.RButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Control | Keys.Alt);
            SetKeyErrorMessage(Keys.Back | Keys.Alt);
            SetKeyErrorMessage(Keys.LButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Shift);
            SetKeyErrorMessage(Keys.LButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Control);
            SetKeyErrorMessage(Keys.RButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Shift);
            SetKeyErrorMessage(Keys.Return);
            SetKeyErrorMessage(Keys.LButton | Keys.MButton | Keys.Back | Keys.Control);
            SetKeyErrorMessage(Keys.Apps);
            SetKeyErrorMessage(Keys.LWin);
            SetKeyErrorMessage(Keys.RWin);
            
            SetKeyErrorMessage(Keys.F12);
            SetKeyErrorMessage(Keys.F13);
            SetKeyErrorMessage(Keys.LWin);
            SetKeyErrorMessage(Keys.Apps);
            SetKeyErrorMessage(Keys.Sleep);
            SetKeyErrorMessage(Keys.Apps);
            SetKeyErrorMessage(Keys.Sleep);
            SetKeyErrorMessage(Keys.IMEAccept | Keys.B);
            SetKeyErrorMessage(Keys.Sleep | Keys.Control);
            SetKeyErrorMessage(Keys.IMEAccept | Keys.B | Keys.Control);
            SetKeyErrorMessage(Keys.Sleep);
            SetKeyErrorMessage(Keys.Apps);
            SetKeyErrorMessage(Keys.Sleep | Keys.Shift);
            SetKeyErrorMessage(Keys.Apps | Keys.Shift);
            SetKeyErrorMessage(Keys.LWin);
            SetKeyErrorMessage(Keys.IMEAccept | Keys.B);
            SetKeyErrorMessage(Keys.LWin);
            SetKeyErrorMessage(Keys.Sleep);
            SetKeyErrorMessage(Keys.F12);
            SetKeyErrorMessage(Keys.F13);
            SetKeyErrorMessage(Keys.F12);
            SetKeyErrorMessage(Keys.F14);
            SetKeyErrorMessage(Keys.F12);
            SetKeyErrorMessage(Keys.F15);
            SetKeyErrorMessage(Keys.F12);
            SetKeyErrorMessage(Keys.F16);
            SetKeyErrorMessage(Keys.F16);
            SetKeyErrorMessage(Keys.F13);
            SetKeyErrorMessage(Keys.F16);
            SetKeyErrorMessage(Keys.F14);
            SetKeyErrorMessage(Keys.F16);
            SetKeyErrorMessage(Keys.F15);
            SetKeyErrorMessage(Keys.F16);
            SetKeyErrorMessage(Keys.F16);
            SetKeyErrorMessage(Keys.F12);
            SetKeyErrorMessage(Keys.F13);
            SetKeyErrorMessage(Keys.F12);
            SetKeyErrorMessage(Keys.F14);
            SetKeyErrorMessage(Keys.Escape);
            SetKeyErrorMessage(Keys.Back);
            SetKeyErrorMessage(Keys.Capital);
            SetKeyErrorMessage(Keys.BrowserHome);
            SetKeyErrorMessage(Keys.LaunchMail);
        }

        /// <summary>
        /// Registers the bare keys that KeyDown does not record and KeyUp sends to HandleSystemKey.
        /// Return is listed twice; the second call rewrites the same entry.
        /// </summary>
        private void InitSystemKeys() {
            SetSystemKey(Keys.Delete);
            SetSystemKey(Keys.Back);
            SetSystemKey(Keys.Escape);
            SetSystemKey(Keys.Return);
            SetSystemKey(Keys.LWin);
            SetSystemKey(Keys.RWin);
            SetSystemKey(Keys.Snapshot);
            SetSystemKey(Keys.Pause);
            SetSystemKey(Keys.Prior);
            SetSystemKey(Keys.Next);
            SetSystemKey(Keys.End);
            SetSystemKey(Keys.Home);
            SetSystemKey(Keys.Insert);
            SetSystemKey(Keys.Capital);
            SetSystemKey(Keys.Scroll);
            SetSystemKey(Keys.Return);
            SetSystemKey(Keys.Tab);
        }

        /// <summary>
        /// When true (the default), a combination with no modifiers fails Validate with
        /// ModifierNeeded, unless it is Keys.None or has an entry in the error table.
        /// </summary>
        public bool ModifiersNeeded {
            get { return mModifiersNeeded;}
            set { mModifiersNeeded=value;}
        }

        /// <summary>
        /// Setting stores copies as both the current and the last-accepted hotkey, so Escape
        /// returns to it, then validates and displays it; null throws. Getting returns a copy, so
        /// callers can't alter the stored value.
        /// </summary>
        public KeyEventArgs Hotkey {
            set {
                if (value==null) {
                    throw new ArgumentNullException("Hotkey");
                }
                mLastHotkey=new KeyEventArgs(value.KeyData);
                mHotkey=new KeyEventArgs(value.KeyData);
                this.Validate();
                SetTextBoxString(mHotkey);
            }
            get { return new KeyEventArgs(mHotkey.KeyData); }
        }

        public void SetKeySymbol(Keys key, string symbol) {
            mKeySymbols[key]=symbol;
        }

        /// <summary>
        /// The key is the full KeyData, so Ctrl+C and plain C are separate entries.
        /// </summary>
        public void SetKeyErrorMessage(Keys key) {
            mErrorMessages[key]=ErrorMessageID.KeyReservedForWindowsFunction;
        }

        /// <summary>
        /// Validate shows this literal text unchanged.
        /// </summary>
        public void SetKeyErrorMessage(Keys key, string message) {
            mErrorMessages[key]=message;
        }

        /// <summary>
        /// The identifier must already exist in mGenericErrorMessages. Hashtable equality tells a
        /// boxed int from a boxed enum, so only ids added through SetGenericErrorMessage are found
        /// here, not the built-in ErrorMessageID entries.
        /// </summary>
        public void SetKeyErrorMessage(Keys key, int genericMessageIdentifier) {    
            if (!mGenericErrorMessages.ContainsKey(genericMessageIdentifier)) {
                throw new ArgumentOutOfRangeException("genericMessageIdentifier", genericMessageIdentifier, "Identifier does not exist in the generic message table" );
            }
            mErrorMessages[key]=genericMessageIdentifier;
        }

        /// <summary>
        /// HandleSystemKey turns any marked key without its own case into Alt plus that key.
        /// </summary>
        public void SetSystemKey(Keys key) {
            mSystemKeys[key]=true;
        }

        /// <summary>
        /// Adds or replaces the text for a custom id. Negative ids, which is the range of the
        /// built-in ErrorMessageID values, are rejected, as are null and empty messages.
        /// </summary>
        public void SetGenericErrorMessage(int identifier, string genericErrorMessage) {
            if (genericErrorMessage==null) {
                throw new ArgumentNullException("genericErrorMessage");
            }
            if (identifier<0) {
                throw new ArgumentOutOfRangeException("identifier", identifier, "identifier must be >= 0.");
            }
            if (genericErrorMessage.Length==0) {
                throw new ArgumentException("The error message can't be empty", genericErrorMessage);
            }
            mGenericErrorMessages[identifier]=genericErrorMessage;
        }

        /// <summary>
        /// Replaces a built-in message under the enum key that InitErrorList uses.
        /// </summary>
        public void SetGenericBuiltInErrorMessage(ErrorMessageID id, string genericErrorMessage) {
            if (genericErrorMessage==null) {
                throw new ArgumentNullException("genericErrorMessage");
            }
            if (genericErrorMessage.Length==0) {
                throw new ArgumentException("The error message can't be empty", genericErrorMessage);
            }
            mGenericErrorMessages[id]=genericErrorMessage;
        }

        /// <summary>
        /// Resets to Keys.None and marks it valid. It does not clear the error provider or change
        /// mLastHotkey.
        /// </summary>
        public void ClearHotkey() {
            mValidKey=true;
            mHotkey=new KeyEventArgs(Keys.None);
            SetTextBoxString(new KeyEventArgs(Keys.None));
        }

        public void RemoveErrorMessage(Keys key) {
            if (mErrorMessages.ContainsKey(key)) {
                mErrorMessages.Remove(key);
            }
        }

        /// <summary>
        /// True when the key itself is Ctrl, Alt or Shift, in either the modifier-flag or the
        /// virtual-key form, whatever other modifiers are held.
        /// </summary>
        private bool IsModKey(KeyEventArgs e) {
            if (e.KeyCode == Keys.Control || e.KeyCode == Keys.ControlKey ||
                e.KeyCode == Keys.Alt || e.KeyCode == Keys.Menu ||
                e.KeyCode == Keys.Shift || e.KeyCode == Keys.ShiftKey) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the whole KeyData, so no modifiers may be held: Delete matches, Shift+Delete
        /// does not.
        /// </summary>
        public bool IsSystemKey(KeyEventArgs e) {
            return (mSystemKeys.Contains(e.KeyData) && (bool)mSystemKeys[e.KeyData]);
        }

        /// <summary>
        /// Appends the Ctrl, Alt and Shift names in that fixed order, falling back to the enum
        /// names when no symbol is present. It returns an empty string when no modifier is held.
        /// </summary>
        private string GetModifierString(KeyEventArgs e) {
            string retStr="";
            if (e.Control) {
                if (mKeySymbols.ContainsKey(Keys.ControlKey)) {
                    retStr+=(string)mKeySymbols[Keys.ControlKey];
                } else {
                    retStr+=Keys.ControlKey.ToString();
                }
            }
            if (e.Alt) {
                if (mKeySymbols.ContainsKey(Keys.Menu)) {
                    retStr+=(string)mKeySymbols[Keys.Menu];
                } else {
                    retStr+=Keys.Menu.ToString();
                }
            }
            if (e.Shift) {
                if (mKeySymbols.ContainsKey(Keys.ShiftKey)) {
                    retStr+=(string)mKeySymbols[Keys.ShiftKey];
                } else {
                    retStr+=Keys.ShiftKey.ToString();
                }
            }
            return retStr;
        }

        /// <summary>
        /// Each key-down starts a new attempt: it marks the hotkey invalid, clears any shown error,
        /// and for non-system keys records and displays the full combination. Handled keeps the
        /// TextBox from processing the key. Example: holding Ctrl and pressing K records Control |
        /// K.
        /// </summary>
        private void HotkeyEdit_KeyDown(object sender, KeyEventArgs e) {
            mValidKey=false;
            errorProvider.SetError(this, "");
            if (!IsSystemKey(e)) {
                mHotkey=new KeyEventArgs(e.KeyData);
                SetTextBoxString(mHotkey);
            }
            e.Handled=true;
        }

        /// <summary>
        /// A hotkey is judged only when a key is released with no modifiers still held. Example:
        /// for Ctrl+K, releasing K while Ctrl is down does nothing. Releasing Ctrl arrives with
        /// Modifiers 0, so Control | K is validated and HotkeyPressed is raised if it passes.
        /// </summary>
        private void HotkeyEdit_KeyUp(object sender, KeyEventArgs e) {
            UpdateTextBoxString(e);
            if (IsSystemKey(e)) {
                HandleSystemKey(e);
            } else if (e.Modifiers==0) {
                Validate();
                if (mValidKey) {
                    OnHotkeyPress(new KeyEventArgs(mHotkey.KeyData));
                }
            }
            e.Handled=true;
        }

        /// <summary>
        /// Swallows character input so typing never changes Text; the control is also ReadOnly.
        /// </summary>
        private void HotKeyControl_KeyPress(object sender, KeyPressEventArgs e) {
            e.Handled=true;
        }

        /// <summary>
        /// A hotkey made only of a modifier is dropped when focus leaves, and a valid result
        /// becomes the value Escape restores.
        /// </summary>
        private void HotKeyControl_Leave(object sender, EventArgs e) {
            if (IsModKey(mHotkey)) {
                ClearHotkey();
            }
            if (mValidKey) {
                mLastHotkey=new KeyEventArgs(mHotkey.KeyData);
            }
        }

        private void SetTextBoxString(KeyEventArgs e) {
            this.Text=GetHotkeyString(e);
        }

        /// <summary>
        /// Acts only while the stored hotkey is itself a bare modifier. Example: with Ctrl and
        /// Shift held, releasing Shift arrives as ShiftKey | Control and shows just the Ctrl text.
        /// Releasing the last modifier clears the hotkey.
        /// </summary>
        private void UpdateTextBoxString(KeyEventArgs e) {
            if (IsModKey(e) && IsModKey(mHotkey)) {
                if (e.Modifiers!=0) {
                    this.Text=GetModifierString(e);
                } else {
                    ClearHotkey();
                }
            }
        }

        /// <summary>
        /// Applies rules in a fixed order and stops at the first that matches. Keys.None passes,
        /// and any entry in mErrorMessages fails with its message. With Shift as the only modifier,
        /// only F1–F24 pass; with no modifier the key fails when ModifiersNeeded is set. Anything
        /// else but a bare modifier passes. On failure the text is selected, and the message is
        /// shown only if HandleErrors is set.
        /// </summary>
        private bool Validate() {
            mValidKey=false;
            string errMsg="";
            errorProvider.SetError(this, "");
            if (mHotkey.KeyData==Keys.None) {
                mValidKey=true;
            } else if (mErrorMessages.Contains(mHotkey.KeyData)) {
                // An int or ErrorMessageID value is an id into mGenericErrorMessages; a string
                // value is the message itself.
                if (   mErrorMessages[mHotkey.KeyData] is int 
                    || mErrorMessages[mHotkey.KeyData] is ErrorMessageID) {
                    errMsg=(string)mGenericErrorMessages[mErrorMessages[mHotkey.KeyData]];
                } else if (mErrorMessages[mHotkey.KeyData] is string) {
                    errMsg=(string)mErrorMessages[mHotkey.KeyData];
                }
            } else {
                // Example: Shift+F3 passes and Shift+A fails with ShiftFunctionKey. Shift+F1 never
                // reaches this branch because it is in the error table.
                if (mHotkey.KeyCode!=Keys.ShiftKey && mHotkey.Modifiers==Keys.Shift) {
                    switch (mHotkey.KeyCode) {
                        case Keys.F1:
                        case Keys.F2:
                        case Keys.F3:
                        case Keys.F4:
                        case Keys.F5:
                        case Keys.F6:
                        case Keys.F7:
                        case Keys.F8:
                        case Keys.F9:
                        case Keys.F10:
                        case Keys.F11:
                        case Keys.F12:
                        case Keys.F13:
                        case Keys.F14:
                        case Keys.F15:
                        case Keys.F16:
                        case Keys.F17:
                        case Keys.F18:
                        case Keys.F19:
                        case Keys.F20:
                        case Keys.F21:
                        case Keys.F22:
                        case Keys.F23:
                        case Keys.F24:
                            mValidKey=true;
                            break;
                        default:
                            errMsg=(string)mGenericErrorMessages[ErrorMessageID.ShiftFunctionKey];
                            break;
                    }
                } else if (mHotkey.Modifiers==0 && mModifiersNeeded) {
                    errMsg=(string)mGenericErrorMessages[ErrorMessageID.ModifierNeeded];
                } else if (!IsModKey(mHotkey)) {
                    mValidKey=true;
                }
            }
            if (!mValidKey) {
                this.SelectAll();
            }
            if (HandleErrors) {
                errorProvider.SetError(this,errMsg);
            }
            return mValidKey;
        }
        
        /// <summary>
        /// Runs on key-up for bare system keys. Return validates and raises EnterOperation. Back
        /// and Delete reset to Keys.None when HandleClear is set, and Escape restores mLastHotkey
        /// when HandleAbort is set; each then raises its own event.
        /// </summary>
        private void HandleSystemKey(KeyEventArgs key) {
            switch (key.KeyCode) {
                case Keys.Return:
                {
                    Validate();
                    OnEnterOperation(new EventArgs());
                    break;
                }
                
                case Keys.Back:
                case Keys.Delete:
                {
                    if (HandleClear) {
                        mHotkey=new KeyEventArgs(Keys.None);
                        Validate();
                        SetTextBoxString(mHotkey);
                    }
                    OnClearOperation(new KeyEventArgs(Keys.None));
                    break;
                }
                
                case Keys.Escape:
                {    
                    if (HandleAbort) {
                        mHotkey=new KeyEventArgs(mLastHotkey.KeyData);
                        Validate();
                        SetTextBoxString(mHotkey);
                    }
                    OnCancelOperation(new EventArgs());
                    break;
                }
                
                case Keys.Tab: 
                {
                    OnTabOperation(new EventArgs());
                    break;
                }
                
                default:
                {
                    // Any other system key, such as Home or Insert, becomes Alt plus that key and
                    // is validated and shown like a typed combination.
                    mHotkey=new KeyEventArgs(Keys.Alt | key.KeyCode);
                    Validate();
                    SetTextBoxString(mHotkey);
                    break;
                }
            }                
        }

        /// <summary>
        /// errorProvider was created with the components container, so disposing the container
        /// disposes it too.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates the error provider and makes the box read-only with a fixed look and size. It
        /// also wires the Leave, KeyDown, KeyPress and KeyUp handlers that drive capture.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.BackColor = System.Drawing.Color.White;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ReadOnly = true;
            this.Size = new System.Drawing.Size(48, 21);
            this.Leave += new System.EventHandler(this.HotKeyControl_Leave);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.HotkeyEdit_KeyUp);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HotKeyControl_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HotkeyEdit_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

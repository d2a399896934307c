/*
 * Holds one address entry, made of an integer id, a name and a 16-bit model, and records whether
 * any of them changed after construction. Nothing in the class clears the modified flag once it is
 * set.
 */
using System;

namespace BradeVel.BaseClasses.EditDriver
{
    public class AddressInformation
    {
        public AddressInformation() { }
        /// <summary>
        /// Writes the fields directly rather than through the setters, so an object built here
        /// starts with IsModify false.
        /// </summary>
        public AddressInformation(int cid, string name, ushort model) { _cid = cid; _name = name; _model = model; _modify = false; }
        private int _cid = -1;
        /// <summary>
        /// The setter compares before it assigns, so writing the same value again leaves IsModify
        /// unchanged.
        /// </summary>
        public int Cid { get { return this._cid; } set { if (this._cid != value) { this._cid = value; this._modify = true; } } }
        private string _name = String.Empty;
        public string Name { get { return this._name; } set { if (this._name != value) { this._name = value; this._modify = true; } } }
        private ushort _model = 0x0000;
        public ushort Model { get { return this._model; } set { if (this._model != value) { this._model = value; this._modify = true; } } }
        private bool _modify = false;
        public bool IsModify { get { return this._modify; } }
    }
}

using System;
namespace SymeNia
{
    /// <summary>
    /// Object that represents a value for the SKValuePicker
    /// </summary>
    public class SKValuePickerItem
    {
        #region Properties
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string value { get; set; }
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        public string key { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="T:SymeNia.SKValuePickerItem"/> class.
        /// </summary>
        public SKValuePickerItem() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="T:SymeNia.SKValuePickerItem"/> class.
        /// </summary>
        /// <param name="id">Identifier.</param>
        /// <param name="value">Value.</param>
        public SKValuePickerItem(int id, string value)
        {
            this.id = id;
            this.value = value;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="T:SymeNia.SKValuePickerItem"/> class.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        public SKValuePickerItem(string key, string value)
        {
            this.key = key;
            this.value = value;
        }
        #endregion
    }
}

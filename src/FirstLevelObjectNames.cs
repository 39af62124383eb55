/*
 * Holds three public string constants for first-level names; instances carry no state.
 */
using System.Windows.Forms;

namespace Whiz
{
    public class FirstLevelObjectNames
    {
        public const string Tables = "Tables";

        public const string Views = "Views";

        /// <summary>
        /// Unlike the other two values, this one contains a space.
        /// </summary>
        public const string StoredProcedures = "Stored Procedures";

        #region ctor()
        public FirstLevelObjectNames()
        {
        }
        #endregion
    }
}

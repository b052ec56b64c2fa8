/*
 * Maps a display title and an OperationEnum value to a SQL comparison operator string, chosen once
 * in the constructor by an if/else chain. The three pattern operations collapse to LIKE, and their
 * three negations to NOT LIKE. Each ordered comparison gets its own symbol.
 */
using System.Windows;
using Main.Helper;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Main.ViewModel
{
    #region Query Operator
    //------------------------------------------------------------------------------------
    /// <summary>
    /// ViewModel: Query Operator
    /// </summary>
    public class QueryOperator
    {
        /// <summary>
        /// Stored as given and never consulted when choosing the symbol.
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// A public field rather than a property, and assigning it after construction does not
        /// recompute OperationSymbol.
        /// </summary>
        public OperationEnum Operation;
        public string OperationSymbol { get; set; }

        /// <summary>
        /// Operations not matched below leave OperationSymbol null.
        /// </summary>
        public QueryOperator(string title, OperationEnum operation)
        {
            Title = title;
            // The field must be set first, because every branch below tests Operation rather than
            // the parameter.
            Operation = operation;
            // The three pattern operations share LIKE and differ only in where the wildcard goes,
            // which this class does not store.
            if (Operation == OperationEnum.Contains || Operation == OperationEnum.EndingWith || Operation == OperationEnum.StartingWith)
            {
                OperationSymbol = "LIKE";
            }
            else if (Operation == OperationEnum.DoesNotContain || Operation == OperationEnum.NotEndingWith || Operation == OperationEnum.NotStartingWith)
            {
                OperationSymbol = "NOT LIKE";
            }
            else if (Operation == OperationEnum.EqualTo)
            {
                OperationSymbol = "=";
            }
            else if (Operation == OperationEnum.NotEqualTo)
            {
                OperationSymbol = "!=";
            }
            else if (Operation == OperationEnum.GreaterThan)
            {
                OperationSymbol = ">";
            }
            else if (Operation == OperationEnum.GreaterThanEqualTo)
            {
                OperationSymbol = ">=";
            }
            else if (Operation == OperationEnum.LessThan)
            {
                OperationSymbol = "<";
            }
            else if (Operation == OperationEnum.LessThanEqualTo)
            {
                OperationSymbol = "<=";
            }
            else if (Operation == OperationEnum.Between)
            {
                // Between stores only its lower-bound operator, so this symbol is the same as the
                // one GreaterThanEqualTo gets.
                OperationSymbol = ">=";
            }
        }
    }
    //------------------------------------------------------------------------------------
    #endregion
}

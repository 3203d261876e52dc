/*
 * Holds the message texts used by the rules code and a small exception hierarchy rooted at
 * RulesException, whose UnreachableException always reports the unreachable-branch text.
 */
using System;

namespace ValviDor.Rules.Exception
{
    /// <summary>
    /// Read-only message strings that are passed to standard exceptions such as ArgumentException
    /// and InvalidOperationException.
    /// </summary>
    public static class ExceptionText
    {
        public static readonly string ARGUMENT_SHAPE_EMPTY = "Specified shape is either null or contains no card.";
        public static readonly string ARGUMENT_CARD_LIST_EMPTY = "Specified card list is either null or empty.";
        public static readonly string ARGUMENT_CARD_COUNT_NOT_SAME = "Amount of cards from multiple card lists are not same.";
        public static readonly string ARGUMENT_MULTI_SHAPE_CARDS = "Cards with multiple shapes are not allowed.";
        public static readonly string UNREACHABLE_SITUATION = "An unreachable branch has been executed.";
        public static readonly string ARGUMENT_SHAPE_OUT_OF_RANGE = "Shape value of a card is invalid.";
        public static readonly string ARGUMENT_POINT_OUT_OF_RANGE = "Point value of a card is invalid.";
    }

    /// <summary>
    /// The general type of any exceptions thrown by the Rules assembly.
    /// </summary>
    public class RulesException : System.Exception
    {
        /// <summary>
        /// Passes no message to the base class; subclasses supply one by overriding Message.
        /// </summary>
        public RulesException() : base() { }
    }

    /// <summary>
    /// This exception is typically thrown when some situation is not considered.
    /// </summary>
    public class UnreachableException : RulesException
    {
        /// <summary>
        /// The base constructor receives no message, so this override supplies the text every
        /// UnreachableException reports.
        /// </summary>
        public override string Message
        {
            get
            {
                return ExceptionText.UNREACHABLE_SITUATION;
            }
        }
        public UnreachableException() : base() { }
    }
}

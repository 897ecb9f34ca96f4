/*
 * Exception for a recursive chain found while trigger conditions are evaluated, created through
 * the From factory, which rejects a null property and uses a fixed message.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.Exceptions
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class RecursiveTriggerException : RecursiveViewModelException
    {
        /// <summary>
        /// Private, so instances come from From.
        /// </summary>
        private RecursiveTriggerException(string message)
            : base(message)
        {

        }

        public static RecursiveTriggerException From(IProperty property)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));

            return new RecursiveTriggerException("Recursive evaluation chain detected when evaluating conditions for trigger");
        }
    }
}

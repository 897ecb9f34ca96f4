/*
 * Validator settings holding a single parameterless Func<bool> expression.
 */
using System;

namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IValidatorParameters {
        Func<bool> Expression { get; }
    }
}

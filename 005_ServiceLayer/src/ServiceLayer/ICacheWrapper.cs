/*
 * Exposes a settable key-to-value dictionary that callers read or replace.
 */
using System.Collections.Generic;

namespace Galbemex.Wfm.LanreRix.ServiceLayer;

public interface ICacheWrapper<TKey, TValue>
{
    Dictionary<TKey, TValue> Cache { get; set; }
}

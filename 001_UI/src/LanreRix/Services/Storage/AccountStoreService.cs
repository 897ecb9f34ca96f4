/*
 * Keeps each account's credential dictionary as JSON in SecureStorage under the account guid. It
 * mirrors the stored guids as a JSON list in Preferences so that stale entries can be found.
 * Saving adds a guid once, deleting removes it, and the cleanup deletes every stored guid that is
 * not in the given list.
 */
using Galbemex.Wfm.LanreRix.Logic.Constants;
using Galbemex.Wfm.LanreRix.ServiceLayer.Storage;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;

namespace LanreRix.Services.Storage;

/// <summary>
///     The accounts' credentials (company, web API address, refresh token) in the phone's secure storage, one entry per
///     account; the guids of the stored accounts are kept in the preferences.
/// </summary>
public sealed class AccountStoreService : IAccountStoreService
{
    private const string StoredAccountGuidsKey = "StoredAccountGuids";

    public async Task<IDictionary<string, string>> GetAccountSecureStorageLookupAsync(string accountGuid)
    {
        ArgumentNullException.ThrowIfNull(accountGuid);
        var json = await SecureStorage.GetAsync(accountGuid);
        // Returns null when nothing is stored for the guid, despite the non-nullable return type;
        // SaveRefreshToken falls back to a new dictionary in that case.
        return string.IsNullOrEmpty(json) ? null! : JsonConvert.DeserializeObject<Dictionary<string, string>>(json)!;
    }

    public async Task SaveCredentials(string accountGuid, IDictionary<string, string> valueLookup)
    {
        ArgumentNullException.ThrowIfNull(accountGuid);
        ArgumentNullException.ThrowIfNull(valueLookup);
        await SecureStorage.SetAsync(accountGuid, JsonConvert.SerializeObject(valueLookup));
        // Distinct keeps the guid list free of duplicates when the same account's credentials are
        // saved again.
        SetStoredAccountGuids(GetStoredAccountGuids().Append(accountGuid).Distinct());
    }

    public async Task SaveRefreshToken(string accountGuid, string refreshToken)
    {
        // The whole dictionary is read, changed and written back, so the other credential keys are
        // kept.
        var lookup = await GetAccountSecureStorageLookupAsync(accountGuid) ?? new Dictionary<string, string>();
        lookup[CredentialStorageKeys.RefreshToken] = refreshToken;
        await SaveCredentials(accountGuid, lookup);
    }

    public void DeleteCredentials(string accountGuid)
    {
        SecureStorage.Remove(accountGuid);
        SetStoredAccountGuids(GetStoredAccountGuids().Where(guid => guid != accountGuid));
    }

    public Task RemoveUnusedAccountsFromSecureStorage(IEnumerable<string> existingAccountGuids)
    {
        var existing = existingAccountGuids.ToHashSet();
        // The loop walks a list deserialized once before it starts, so DeleteCredentials rewriting
        // the stored list doesn't disturb the enumeration.
        foreach (var guid in GetStoredAccountGuids().Where(guid => !existing.Contains(guid)))
        {
            DeleteCredentials(guid);
        }

        return Task.CompletedTask;
    }

    private static List<string> GetStoredAccountGuids()
        => JsonConvert.DeserializeObject<List<string>>(Preferences.Get(StoredAccountGuidsKey, "[]")) ?? new List<string>();

    private static void SetStoredAccountGuids(IEnumerable<string> guids)
        => Preferences.Set(StoredAccountGuidsKey, JsonConvert.SerializeObject(guids.ToList()));
}

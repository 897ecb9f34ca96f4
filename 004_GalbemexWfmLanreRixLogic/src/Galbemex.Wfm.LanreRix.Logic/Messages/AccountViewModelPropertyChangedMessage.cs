/*
 * Immutable record of one property change: the account's Guid, the property name and the new
 * value, which may be null. No argument is checked.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class AccountViewModelPropertyChangedMessage
    {
        public AccountViewModelPropertyChangedMessage(string guid, string propertyName, string? propertyValue)
        {
            Guid = guid;
            PropertyName = propertyName;
            PropertyValue = propertyValue;
        }

        public string Guid { get; }

        public string PropertyName { get; }

        public string? PropertyValue { get; }
    }
}

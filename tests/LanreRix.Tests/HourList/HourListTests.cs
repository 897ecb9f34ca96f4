/*
 * Signs and unsigns an hour-list item from the demo data. It waits for the list to load, opens the
 * first item that can be approved and checks that the detail page binds to that same item view
 * model. Signing and unsigning each return to the hour list page, with the item's signed flags
 * updated.
 */
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.HourList;
using LanreRix.UI.Pages.HourList.ViewModels;

namespace LanreRix.Tests.HourList;

/// <summary>The hour list of the demo employer: its items, an item's detail, signing and unsigning.</summary>
[Collection(AppCollection.Name)]
public class HourListTests
{
    [Fact]
    public void An_item_to_sign_opens_on_its_detail_page_and_is_signed_and_unsigned_there()
    {
        using var app = new TestApp();
        var hourList = app.GoTo<HourListViewModel>(nameof(HourListPage));
        // IsWorking must be false too, so the list has finished loading before an item is picked.
        app.Until(() => hourList.AccountingItems.Count > 0 && !hourList.IsWorking);
        var item = hourList.AccountingItems.First(i => i.CanApprove);

        item.NavigateToDetailsCommand.Execute();
        Assert.Same(item, Assert.IsType<AccountingItemPage>(app.Shell.CurrentPage).BindingContext);
        Assert.NotEmpty(item.AccountingItemDetails);
        item.SignAndReturnCommand.Execute();
        // Signing must leave the item fully signed and able to be unsigned; the page check follows
        // the wait, since the return happens along with the update.
        app.Until(() => item.IsFullySignedByEmployee && item.CanUnapprove);
        Assert.IsType<HourListPage>(app.Shell.CurrentPage);
        Assert.True(item.SignedByEmployee);

        item.NavigateToDetailsCommand.Execute();
        item.UnsignAndReturnCommand.Execute();
        app.Until(() => !item.IsFullySignedByEmployee);
        Assert.IsType<HourListPage>(app.Shell.CurrentPage);
        Assert.False(item.Approved);
    }
}

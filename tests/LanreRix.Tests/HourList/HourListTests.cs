using LanreRix.Tests.Start;
using LanreRix.UI.Pages.HourList;
using LanreRix.UI.Pages.HourList.ViewModels;

namespace LanreRix.Tests.HourList;

/// <summary>The hour list of the demo employer: its items, an item's detail, signing and unsigning.</summary>
[Collection(AppCollection.Name)]
public class HourListTests
{
    private static HourListViewModel HourList(TestApp app)
    {
        var hourList = app.GoTo<HourListViewModel>(nameof(HourListPage));
        app.Until(() => hourList.AccountingItems.Count > 0 && !hourList.IsWorking);
        return hourList;
    }

    [Fact]
    public void My_hour_list_shows_the_items_to_sign()
    {
        using var app = new TestApp();

        Assert.Contains(HourList(app).AccountingItems, item => item.CanApprove);
    }

    [Fact]
    public void An_item_opens_on_its_detail_page()
    {
        using var app = new TestApp();
        var item = HourList(app).AccountingItems[0];

        item.NavigateToDetailsCommand.Execute();

        var page = Assert.IsType<AccountingItemPage>(app.Shell.CurrentPage);
        Assert.Same(item, page.BindingContext);
        Assert.NotEmpty(item.AccountingItemDetails);
    }

    [Fact]
    public void Signing_on_the_detail_page_returns_to_the_list_signed()
    {
        using var app = new TestApp();
        var item = HourList(app).AccountingItems.First(i => i.CanApprove);
        item.NavigateToDetailsCommand.Execute();

        item.SignAndReturnCommand.Execute();
        app.Until(() => item.IsFullySignedByEmployee);

        Assert.IsType<HourListPage>(app.Shell.CurrentPage);
        Assert.True(item.SignedByEmployee);
    }

    [Fact]
    public void Unsigning_on_the_detail_page_returns_to_the_list_unsigned()
    {
        using var app = new TestApp();
        var item = HourList(app).AccountingItems.First(i => i.CanApprove);
        item.NavigateToDetailsCommand.Execute();
        item.SignAndReturnCommand.Execute();
        app.Until(() => item.CanUnapprove);
        item.NavigateToDetailsCommand.Execute();

        item.UnsignAndReturnCommand.Execute();
        app.Until(() => !item.IsFullySignedByEmployee);

        Assert.IsType<HourListPage>(app.Shell.CurrentPage);
        Assert.False(item.Approved);
    }
}

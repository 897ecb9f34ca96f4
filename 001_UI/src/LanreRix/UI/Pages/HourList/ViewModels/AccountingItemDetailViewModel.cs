/*
 * Adapts one accounting item detail for display. It exposes the cost type as "code - name", the
 * amount as trimmed text, and the comment. Text is greyed when the line ignores transfer pay.
 */
using System;
using Microsoft.Maui.Graphics;
using Galbemex.Wfm.LanreRix.Logic.HourList.Models;
using Galbemex.Wfm.Mvvm;
using Color = Microsoft.Maui.Graphics.Color;

namespace LanreRix.UI.Pages.HourList.ViewModels
{
    public sealed class AccountingItemDetailViewModel : ViewModelBase
    {
        readonly AccountingItemDetailModel _Model;

		/// <exception cref="NullReferenceException">If <paramref name="model"> is <see langword="null"/></exception>
		public AccountingItemDetailViewModel(AccountingItemDetailModel model)
			: base(null)
		{
            _Model = model ?? throw new NullReferenceException($"{nameof(model)}");
        }

        public string CostTypeCodeAndName => _Model.CostType.Code + " - " + _Model.CostType.Name;
        /// <summary>
        /// The "0.##" format keeps at most two decimals and drops trailing zeros, so 7.50 becomes
        /// "7.5" and 8 becomes "8".
        /// </summary>
        public string Amount => _Model.Amount.ToString("0.##");
        public string Comment => _Model.Comment;
        public bool HasComment => !string.IsNullOrEmpty(Comment);

        public bool IgnoreTransferPay => _Model.IgnoreTransferPay;

        /// <summary>
        /// A line that ignores transfer pay is greyed out, which matches how
        /// HasLinesThatRequireSigning in AccountingItemViewModel skips such lines.
        /// </summary>
        public Color ForeColor => IgnoreTransferPay ?  Colors.LightGray : Colors.Black;

    }
}

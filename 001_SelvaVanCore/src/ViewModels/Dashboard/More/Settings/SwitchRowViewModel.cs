/*
 * Defines the toggle rows of a settings table, each reporting changes through a callback the
 * caller supplies. The base row holds a label, an on/off state and a loading flag. Setting On to a
 * new value raises the property change and then invokes OnSwitch with that value. The constructor
 * assigns OnSwitch before On, so a row created with on set to true fires the callback once during
 * construction. The subclasses only fix the label, mostly as a localized string keyed by the class
 * name.
 */
using System;

using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings
{
	public class SwitchRowViewModel : RowViewModel, ILoadable
	{
		string _name;
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				SetProperty(ref _name, value);
			}
		}

		bool _on;
		public bool On
		{
			get
			{
				return _on;
			}
			set
			{
				// Compared before SetProperty, because afterwards _on already holds the new value;
				// setting the same value again does not invoke the callback.
				var changed = _on != value;
				SetProperty(ref _on, value);
				if (changed)
					OnSwitch?.Invoke(value);
			}
		}

		Action<bool> _onSwitch;
		public Action<bool> OnSwitch
		{
			get
			{
				return _onSwitch;
			}
			set
			{
				SetProperty(ref _onSwitch, value);
			}
		}

		public SwitchRowViewModel(Action<bool> onSwitch, string name, bool on = false, bool enabled = true, bool selected = false) : base(null, enabled, selected)
		{
			OnSwitch = onSwitch;
			Name = name;
			On = on;
		}

		bool _isLoading;
		public bool IsLoading
		{
			get
			{
				return _isLoading;
			}
			set
			{
				SetProperty(ref _isLoading, value);
			}
		}
	}

	public class ShowTotalDepositSwitchRowViewModel : SwitchRowViewModel
	{
		public ShowTotalDepositSwitchRowViewModel(Action<bool> onSwitch, bool isOn = false) : base(onSwitch, StringServices.LocalizedString(nameof(ShowTotalDepositSwitchRowViewModel)), isOn)
		{
		}
	}


	public class BalancePreviewSwitchRowViewModel : SwitchRowViewModel
	{
		public BalancePreviewSwitchRowViewModel(Action<bool> onSwitch, bool isOn = false) : base(onSwitch, StringServices.LocalizedString(nameof(BalancePreviewSwitchRowViewModel)), isOn)
		{
		}
	}


	public class FingerprintSwitchRowViewModel : SwitchRowViewModel
	{
		/// <summary>
		/// This label is built from the given technology name rather than looked up as a localized
		/// string.
		/// </summary>
		public FingerprintSwitchRowViewModel(Action<bool> onSwitch, string touchIDTechName, bool isOn = false) : base(onSwitch, $"Allow {touchIDTechName}", isOn)
		{
		}
	}

	public class PinSwitchRowViewModel : SwitchRowViewModel
	{
		public PinSwitchRowViewModel(Action<bool> onSwitch, bool isOn = false) : base(onSwitch, StringServices.LocalizedString(nameof(PinSwitchRowViewModel)), isOn)
		{
		}
	}

	public class UpdatePin : NameValueRowViewModel
	{
		public UpdatePin(Action onSelected, bool enabled) : base(onSelected, StringServices.LocalizedString(nameof(UpdatePin)), "", enabled)
		{
			// Marks the row for navigation with a right arrow and sets DeselectAutomatically.
			Image = Image.ArrowRight;
			DeselectAutomatically = true;
			OnSelected = onSelected;
		}
	}
}

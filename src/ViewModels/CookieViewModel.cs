using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using CookieSpy.Client.Model;
using CookieSpy.Client.SupportService;
using Common.Foundation;
using Common.Helpers;
using CookieSpy.Client.Services;

namespace CookieSpy.Client.ViewModels
{
	#region CookieViewModel

	public class CookieViewModel : ObservableObject
	{
		bool _isProtected;
		bool _isReadOnly;
		DateTime? _expires;
		bool _hasChanges;
		string _host;
		bool _httpOnly;
		bool _isEditable;
		string _name;
		string _path;
		bool _secure;
		string _value;

		public CookieViewModel()
		{
			PropertyChanged += (source, arg) =>
			{
				if (arg.PropertyName != "HasChanges")
					HasChanges = true;
			};
		}

		Cookie _cookie;
		public Cookie Cookie
		{
			get { return _cookie; }
			set { _cookie = value; }
		}

		public string Host
		{
			get { return _host; }
			set
			{
				_host = value;
				RaisePropertyChanged("Host");
				RaisePropertyChanged("Domain");
			}
		}

		public string Domain
		{
			get { return _host; }
			set
			{
				_host = value;
				RaisePropertyChanged("Host");
				RaisePropertyChanged("Domain");
			}
		}

		public string Path
		{
			get { return _path; }
			set
			{
				_path = value;
				RaisePropertyChanged("Path");
			}
		}

		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				RaisePropertyChanged("Name");
			}
		}

		public string Value
		{
			get { return _value; }
			set
			{
				_value = value;
				RaisePropertyChanged("Value");
			}
		}

		public bool Secure
		{
			get { return _secure; }
			set
			{
				_secure = value;
				RaisePropertyChanged("Secure");
			}
		}

		public bool HttpOnly
		{
			get { return _httpOnly; }
			set
			{
				_httpOnly = value;
				RaisePropertyChanged("HttpOnly");
			}
		}

		public DateTime? Expires
		{
			get { return _expires; }
			set
			{
				_expires = value;
				RaisePropertyChanged("Expires");
			}
		}

		public bool IsReadOnly
		{
			get { return IsProtected ? true : _isReadOnly; }
			set
			{
				_isReadOnly = value;
				RaisePropertyChanged("IsReadOnly");
				RaisePropertyChanged("IsEditable");
			}
		}

		public bool IsEditable
		{
			get { return IsReadOnly ? false : _isEditable; }
			set
			{
				_isEditable = value;
				RaisePropertyChanged("IsEditable");
			}
		}

		public bool IsProtected
		{
			get { return _isProtected; }
			set
			{
				_isProtected = value;
				RaisePropertyChanged("IsProtected");
				RaisePropertyChanged("IsReadOnly");
				RaisePropertyChanged("IsEditable");
			}
		}

		public bool HasChanges
		{
			get { return _hasChanges; }
			set
			{
				_hasChanges = value;
				RaisePropertyChanged("HasChanges");
			}
		}

		public void UpdateFrom(CookieViewModel source)
		{
			if (source == null)
				throw new ArgumentNullException("source");

			Host = source.Host;
			Path = source.Path;
			Name = source.Name;
			Value = source.Value;
			Secure = source.Secure;
			HttpOnly = source.HttpOnly;
			Expires = source.Expires;
			IsReadOnly = source.IsReadOnly;
			IsProtected = source.IsProtected;
		}

		public CookieViewModel Clone()
		{
			// A new instance, so that the clone's changes notify its own listeners, not this one's.
			CookieViewModel clone = new CookieViewModel { Cookie = Cookie };
			clone.UpdateFrom(this);
			return clone;
		}
	}

	#endregion

	#region CookieViewModelCollection

	public class CookieViewModelCollection : ObservableCollection<CookieViewModel>
	{
		enum CookieCopyMode { Default, NameOnly, ValueOnly }

		readonly ObservableCollection<CookieViewModel> selectedCookies;

		public CookieViewModelCollection()
		{
			CopyCommand = new RelayCommand(() => CopyCookies(CookieCopyMode.Default), CanCopyCookie);
			CopyNameCommand = new RelayCommand(() => CopyCookies(CookieCopyMode.NameOnly), CanCopyCookie);
			CopyValueCommand = new RelayCommand(() => CopyCookies(CookieCopyMode.ValueOnly), CanCopyCookie);

			selectedCookies = new ObservableCollection<CookieViewModel>();
			selectedCookies.CollectionChanged += OnSelectedCookiesChanged;
		}

		#region internal selection management

		void OnSelectedCookiesChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			OnPropertyChanged(new PropertyChangedEventArgs("SelectedCookies"));
			OnPropertyChanged(new PropertyChangedEventArgs("SelectedCount"));
			OnPropertyChanged(new PropertyChangedEventArgs("HasSelection"));
		}

		public ObservableCollection<CookieViewModel> SelectedCookies { get { return selectedCookies; } }
		public int SelectedCount { get { return selectedCookies.Count; } }
		public bool HasSelection { get { return SelectedCount > 0; } }

		#endregion

		#region Commands

		public ICommand CopyCommand { get; private set; }
		public ICommand CopyValueCommand { get; private set; }
		public ICommand CopyNameCommand { get; private set; }

		public ICommand ViewCommand { get; set; }

		public ICommand DeleteCommand { get; set; }

		public ICommand DeleteAllCommand { get; set; }

		public ICommand ProtectCommand { get; set; }

		public ICommand UnprotectCommand { get; set; }

		public ICommand GetInfoCommand { get; set; }
		#endregion

		#region Copy


		bool CanCopyCookie()
		{
			return HasSelection;
		}

		void CopyCookies(CookieCopyMode mode)
		{
			CopyCookiesToClipboard(SelectedCookies, mode);
		}

		static void CopyCookiesToClipboard(
			IEnumerable<CookieViewModel> cookies,
			CookieCopyMode mode)
		{
			if (cookies == null) throw new ArgumentNullException("cookies");

			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			foreach (CookieViewModel cookie in cookies)
			{
				switch (mode)
				{
					case CookieCopyMode.Default:
						sb.AppendFormat("Host={0}; Path={1}; Name={2}; Value={3}{4}",
										 cookie.Host,
										 cookie.Path,
										 cookie.Name,
										 cookie.Value,
										 Environment.NewLine);
						break;

					case CookieCopyMode.NameOnly:
						sb.AppendLine(cookie.Name);
						break;

					case CookieCopyMode.ValueOnly:
						sb.AppendLine(cookie.Value);
						break;
				}
			}

			bool retry;
			int tries = 0;
			do
			{
				try
				{
					System.Windows.Clipboard.SetText(sb.ToString());
					retry = false;
				}
				catch (Exception)
				{
					if (tries++ < 3)
					{
						System.Threading.Thread.Sleep(100);
						retry = true;
					}
					else
					{
						retry = false;
					}
				}
			} while (retry);
		}
		#endregion Copy
	}
	#endregion CookieViewModelCollection


	#region CookieInfoViewModel

	public class CookieInfoViewModel : ObservableObject
	{
		static readonly CookieInfo Empty = new CookieInfo
		{
			Description = string.Empty,
			Name = string.Empty,
			ProofLink = string.Empty
		};

		readonly CookieViewModel _cookie;
		readonly CookieInfo _info;

		public CookieInfoViewModel(CookieViewModel cookie, CookieInfo info)
		{
			if (cookie == null)
				throw new ArgumentNullException("cookie");

			_cookie = cookie;
			_info = info ?? Empty;
			DisplayReferenceCommand = new RelayCommand(OnDisplayReference);
		}

		public ICommand DisplayReferenceCommand { get; set; }

		public string CookieName { get { return _cookie.Name; } }

		public string Title { get { return string.Format("{0} - Info", _cookie.Name); } }
		public string Description { get { return _info.Description; } }

		public string ReferenceText { get { return ReferenceUrl; } }
		public string ReferenceUrl { get { return _info.ProofLink; } }

		public bool HasInfo { get { return !HasNoInfo; } }
		public bool HasNoInfo { get { return _info == Empty || string.IsNullOrEmpty(_info.Description); } }

		void OnDisplayReference()
		{
			BrowserUtils.OpenUrl(_info.ProofLink);
		}
	}

	#endregion
}

/*
 * Holds one cookie search and tests strings against it: the term, the field to examine, and the
 * case and whole-word options. The term is matched as literal text by a regex that is built on
 * first use and cached. Any property change drops that cache. Equality and hashing make two
 * queries with the same settings compare equal.
 */
using System;
using System.Text.RegularExpressions;
using Common.Foundation;

namespace CookieSpy.Client.ViewModels {
	public class QueryViewModel : ObservableObject, IEquatable<QueryViewModel> {
		private Regex regex;
		private bool matchWholeWord;
		private bool matchCase;
		private ExamineOptions examinePath;
		private string term;

		public QueryViewModel() {
			// Runs on every RaisePropertyChanged here, so a changed term or option never matches
			// with a stale pattern.
			PropertyChanged += (sender, e) => ((QueryViewModel)sender).regex = null;
		}

		public string Term {
			get {
				return term;
			}
			set {
				if(term != value) {
					term = value;
					RaisePropertyChanged("Term");
				}
			}
		}

		public ExamineOptions ExaminePath {
			get {
				return examinePath;
			}
			set {
				if(examinePath != value) {
					examinePath = value;
					RaisePropertyChanged("ExaminePath");
				}
			}
		}

		public bool MatchCase {
			get {
				return matchCase;
			}
			set {
				if(matchCase != value) {
					matchCase = value;
					RaisePropertyChanged("MatchCase");
				}
			}
		}

		public bool MatchWholeWord {
			get {
				return matchWholeWord;
			}
			set {
				if(matchWholeWord != value) {
					matchWholeWord = value;
					RaisePropertyChanged("MatchWholeWord");
				}
			}
		}

		public bool HasTerm() {
			return !string.IsNullOrEmpty(Term);
		}

		/// <summary>
		/// An empty or null term matches every input.
		/// </summary>
		public bool IsMatch(string input) {
			if(HasTerm()) {
				return GetRegex().IsMatch(input);
			}
			return true;
		}

		private Regex GetRegex() {
			if(regex == null) {
				// Escaping makes the term literal. For example, a.b becomes a\.b, and with
				// MatchWholeWord it becomes \ba\.b\b, which matches "x a.b y" but not "a.bc".
				var pattern = Regex.Escape(Term);
				pattern = MatchWholeWord ? "\\b" + pattern + "\\b" : pattern;

				var options = MatchCase ? RegexOptions.Compiled : RegexOptions.Compiled | RegexOptions.IgnoreCase;
				regex = new Regex(pattern, options);
			}

			return regex;
		}

		public static bool operator ==(QueryViewModel x, QueryViewModel y) {
			return Equals(x, y);
		}

		public static bool operator !=(QueryViewModel x, QueryViewModel y) {
			return !Equals(x, y);
		}

		public bool Equals(QueryViewModel other) {
			// This goes through the overloaded ==, which reaches object.Equals and returns false
			// for null without calling back into this method.
			if(other == null)
				return false;
			// The term is compared without regard to case, whatever MatchCase says.
			return string.Equals(Term, other.Term, StringComparison.CurrentCultureIgnoreCase)
				&& ExaminePath == other.ExaminePath
				&& MatchCase == other.MatchCase
				&& MatchWholeWord == other.MatchWholeWord;
		}

		public override bool Equals(object obj) {
			if(obj != null && GetType() == obj.GetType()) {
				return Equals((QueryViewModel)obj);
			}
			return false;
		}

		public override int GetHashCode() {
			return (Term != null ? StringComparer.CurrentCultureIgnoreCase.GetHashCode(Term) : 0)
				^ ExaminePath.GetHashCode()
				^ MatchCase.GetHashCode()
				^ MatchWholeWord.GetHashCode();
		}

		/// <summary>
		/// A shallow copy: the clone shares the term, the options and any cached regex.
		/// </summary>
		public QueryViewModel Clone() {
			return (QueryViewModel)MemberwiseClone();
		}
	}
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DalraVel {
	/// <summary>
	/// Контейнер наборів.
	/// </summary>
	[DataContract(Name = "EXU")]
	public class QueueState {
		#region Fields

		/// <summary>
		/// Перший перелік назв кодів стану.
		/// </summary>
		public static List<string> PrimaryCodes;

		/// <summary>
		/// Другий перелік ключів.
		/// </summary>
		public static List<string> SecondaryCodes;

		/// <summary>
		/// Список наборів.
		/// </summary>
		[DataMember(Name = "IZO")]
		public List<TimestampedRecord> Items;

		[DataMember(Name = "VEE")]
		public bool IsActive;

		[DataMember(Name = "SST")]
		public bool IsAutoPlay;

		/// <summary>
		/// Поточний режим.
		/// </summary>
		[DataMember(Name = "ZE")]
		StatusCode currentMode;

		[DataMember(Name = "VST")]
		public bool IsRepeat;

		[DataMember(Name = "ETS")]
		public bool IsVisible;

		[DataMember(Name = "TET")]
		public bool IsMuted;

		[DataMember(Name = "VS")]
		public bool IsLocked;

		[DataMember(Name = "ZVS")]
		public ScrollViewport Options;

		[DataMember(Name = "VOI")]
		public bool IsEnabled;

		[DataMember(Name = "ZOI")]
		public StatusCode TimingMode;

		[DataMember(Name = "ZTS")]
		public bool IsFlagged;

		[DataMember(Name = "ISS")]
		public StatusCode Direction;

		[DataMember(Name = "SVI")]
		public bool IsPrimaryActive;

		[DataMember(Name = "TVI")]
		public bool IsSecondaryActive;

		#endregion

		#region Constructors

		static QueueState() {
			PrimaryCodes = new List<string>();
			PrimaryCodes.Add( "Code68" );
			PrimaryCodes.Add( "Code69" );
			PrimaryCodes.Add( "Code70" );
			PrimaryCodes.Add( "Code71" );
			PrimaryCodes.Add( "Code72" );
			PrimaryCodes.Add( "Code73" );
			PrimaryCodes.Add( "Code74" );
			PrimaryCodes.Add( "Code75" );
			PrimaryCodes.Add( "Code76" );
			PrimaryCodes.Add( "Code77" );
			PrimaryCodes.Add( "Code78" );
			PrimaryCodes.Add( "Code79" );
			PrimaryCodes.Add( "Code80" );
			PrimaryCodes.Add( "Code81" );
			PrimaryCodes.Add( "Code82" );
			PrimaryCodes.Add( "Code83" );
			PrimaryCodes.Add( "Code84" );
			PrimaryCodes.Add( "Code85" );
			PrimaryCodes.Add( "Code86" );
			PrimaryCodes.Add( "Code87" );


			SecondaryCodes = new List<string>();
			SecondaryCodes.Add( "UWT" );
			SecondaryCodes.Add( "SWT" );
			SecondaryCodes.Add( "WWT" );
			SecondaryCodes.Add( "YWT" );
			SecondaryCodes.Add( "AXT" );
			SecondaryCodes.Add( "IXT" );
			SecondaryCodes.Add( "UXT" );
			SecondaryCodes.Add( "SXT" );
			SecondaryCodes.Add( "WXT" );
			SecondaryCodes.Add( "YXT" );
			SecondaryCodes.Add( "AYT" );
			SecondaryCodes.Add( "IYT" );
			SecondaryCodes.Add( "UYT" );
			SecondaryCodes.Add( "SYT" );
			SecondaryCodes.Add( "WYT" );
			SecondaryCodes.Add( "YYT" );
			SecondaryCodes.Add( "AZT" );
			SecondaryCodes.Add( "IZT" );
			SecondaryCodes.Add( "UZT" );
			SecondaryCodes.Add( "SZT" );
		}

		#endregion

		#region Instance properties

		/// <summary>
		/// Поточний режим; невідоме значення замінюється на Code6.
		/// </summary>
		public StatusCode CurrentMode {
			get {
				// Any stored value other than Code3, Code4, Code5 or Code6 is replaced with Code6
				// on read and written back to the field, so a deserialized out-of-range mode heals
				// itself the first time it is read.
				if( currentMode != StatusCode.Code3 && currentMode != StatusCode.Code4 && currentMode != StatusCode.Code5 && currentMode != StatusCode.Code6 ) {
					currentMode = StatusCode.Code6;
				}
				return currentMode;
			}
			set {
				currentMode = value;
			}
		}

		/// <summary>
		/// Повертає активний набір.
		/// </summary>
		public TimestampedRecord ActiveItem {
			get {
				// Returns the first record with status Code12, or null when none is active.
				return Items.Find( item => item.Status == CategoryKind.Code12 );
			}
		}

		/// <summary>
		/// Повертає номер активного набора або 0.
		/// </summary>
		public int ActiveNumber {
			get {
				TimestampedRecord active = ActiveItem;
				return ( active != null ) ? active.Revision : 0;
			}
		}

		/// <summary>
		/// Повертає кількість активних і доступних наборів.
		/// </summary>
		public int ActiveCount {
			get {
				// Counts both Code12 and Code11 records. Code10 records are excluded.
				return Items.FindAll( item => item.Status == CategoryKind.Code12 || item.Status == CategoryKind.Code11 ).Count;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Defaults for a new state. CurrentMode goes through its setter, and primary starts on
		/// while secondary starts off.
		/// </summary>
		public QueueState() {
			Items = new List<TimestampedRecord>();
			IsEnabled = true;
			TimingMode = StatusCode.Code20;
			CurrentMode = StatusCode.Code6;
			IsAutoPlay = true;

			IsSecondaryActive = false;
			IsPrimaryActive = true;

			IsVisible = true;
			Options = new ScrollViewport();
			Direction = StatusCode.Code14;
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// Зробити активним набір із вказаним номером.
		/// </summary>
		/// <param name="number">Номер нового набора.</param>
		public void SelectNumber( int number ) {
			// Only one record is meant to carry Code12 at a time, so the current active record is
			// demoted to Code11 before the new one is promoted. Its Modified stamp is set to now
			// so it sorts ahead of other available records.
			TimestampedRecord previous = Items.Find( item => item.Status == CategoryKind.Code12 );
			if( previous != null ) {
				previous.Status = CategoryKind.Code11;
				previous.Modified = DateTime.Now;
			}

			// If no record has the requested number, nothing is active afterwards, because the
			// previous active record has already been demoted.
			TimestampedRecord selected = Items.Find( item => item.Revision == number );
			if( selected != null ) {
				selected.Status = CategoryKind.Code12;
			}

			// Statuses just changed, so the list is re-sorted to keep the active record first,
			// then available records, then inactive ones.
			Items.Sort( CompareItems );
		}

		/// <summary>
		/// Знімає позначку активного з поточного набору.
		/// </summary>
		public void DeactivateCurrent() {
			TimestampedRecord active = Items.Find( item => item.Status == CategoryKind.Code12 );
			if( active != null ) {
				active.Status = CategoryKind.Code10;
				// The record drops to Code10 and its date is reset to SessionState.MinDate, so
				// among inactive records it sorts after any record with a real date.
				active.Modified = SessionState.MinDate;
			}

			Items.Sort( CompareItems );
		}

		/// <summary>
		/// Перемкнути основний режим поточного відображення.
		/// </summary>
		public void TogglePrimary() {
			if( SessionState.CurrentView != null ) {
				// IsPrimaryActive mirrors the view's flag after the toggle. Without a current
				// view, neither flag changes.
				SessionState.CurrentView.IsPrimary = !SessionState.CurrentView.IsPrimary;
				IsPrimaryActive = SessionState.CurrentView.IsPrimary;
			}
		}

		/// <summary>
		/// Перемкнути додатковий режим.
		/// </summary>
		public void ToggleSecondary() {
			IsSecondaryActive = !IsSecondaryActive;	
		}

		/// <summary>
		/// Перейти до наступного стану вибору.
		/// </summary>
		public void CycleSelection() {
			// While a record is active, cycling only flips the primary flag of the current view.
			// Otherwise it steps through three states: primary off, then primary and secondary
			// both on.
			if( ActiveNumber > 0 ) {
				TogglePrimary();
				return;
			}

			if( SessionState.CurrentView != null ) {
				// The current view's primary flag is always cleared here. The instance flags
				// change only when a current view exists.
				SessionState.CurrentView.IsPrimary = false;

				if( IsPrimaryActive ) {
					IsPrimaryActive = false;
					return;
				}

				IsPrimaryActive = true;
				IsSecondaryActive = true;
			}
		}

		/// <summary>
		/// Скинути основний режим поточного відображення без перемикання типу.
		/// </summary>
		public void ClearPending() {
			if( SessionState.CurrentView != null ) {
				SessionState.CurrentView.IsPrimary = false;
			}
		}

		/// <summary>
		/// Оновити локальний список наборів за зчитаним списком.
		/// </summary>
		/// <param name="records">Зчитаний список.</param>
		public void UpdateItems( List<TimestampedRecord> records ) {
			// In the busy state the list is collapsed to exactly one record, numbered 1 and marked
			// active. Its date comes from the first read record, if there is one.
			if( SessionState.IsBusy ) {
				// Якщо порожньо - створити один пустий набір
				if( Items.Count == 0 ) {
					Items.Add( new TimestampedRecord() );
				}
				else if( Items.Count > 1 ) {
					// Лишити лише перший у списку
					while( Items.Count > 1 ) {
						// Removing at index 1 each time keeps the first record and drops
						// everything after it.
						Items.RemoveAt( 1 );
					}
				}

				// Гарантовано буде лише один набір
				Items[0].Revision = 1;
				Items[0].Status = CategoryKind.Code12;
				if( records.Count > 0 ) {
					Items[0].Modified = records[0].Modified;
				}
			}
			else {
				// Зберегти номер активного набора
				int activeNumber = ActiveNumber;
				// Заповнити список наборами з номерами від 1 до 19
				for( int number = 1; number <= 19; number++ ) {
					if( !Items.Exists( item => item.Revision == number ) ) {
						Items.Add( new TimestampedRecord() { Revision = number } );
					}
				}

				// Every record starts as inactive. Only numbers present in records become
				// available, and only the saved number becomes active again.
				for( int index = 0; index < Items.Count; index++ ) {
					Items[index].Status = CategoryKind.Code10;
				}

				// Позначити доступними зчитані набори
				foreach( TimestampedRecord record in records ) {
					TimestampedRecord existing = Items.Find( item => item.Revision == record.Revision );
					if( existing == null ) {
						// A read record whose number is not yet in the list is added with its own
						// Modified date. An existing record keeps its local date.
						existing = new TimestampedRecord() { Revision = record.Revision, Modified = record.Modified };
						Items.Add( existing );
					}
					existing.Status = CategoryKind.Code11;
				}
							
				// Відновити попередній активний набір
				if( activeNumber != 0 ) {
					TimestampedRecord active = Items.Find( item => item.Revision == activeNumber );
					if( active == null ) {
						active = new TimestampedRecord() { Revision = activeNumber};
						Items.Add( active );
					}
					active.Status = CategoryKind.Code12;
				}

				// The sort runs once at the end, after every status has been set.
				Items.Sort( CompareItems );
			}
		}

		/// <summary>
		/// Записати позицію для поточного режиму.
		/// </summary>
		/// <param name="width">Нове значення.</param>
		public void SetPosition( double width ) {
			// The value goes to the slot for whichever mode IsPrimaryActive selects. Without a
			// current view the call does nothing.
			if( SessionState.CurrentView != null ) {
				if( IsPrimaryActive ) {
					SessionState.CurrentView.PrimaryPosition = width;
				}
				else {
					SessionState.CurrentView.SecondaryPosition = width;
				}
			}
		}

		/// <summary>
		/// Отримати позицію для поточного режиму.
		/// </summary>
		/// <returns></returns>
		public double GetPosition() {
			// With no current view the position is 0.0.
			if( SessionState.CurrentView != null ) {
				if( IsPrimaryActive ) {
					return SessionState.CurrentView.PrimaryPosition;
				}
				else {
					return SessionState.CurrentView.SecondaryPosition;
				}
			}
			return 0.0;
		}

		/// <summary>
		/// Приватний метод для сортування списків наборів.
		/// Повертає -1, якщо перший набір має бути вище другого.
		/// Повертає 1, якщо перший набір має бути нижче другого.
		/// </summary>
		/// <param name="first">Перший набір.</param>
		/// <param name="second">Другий набір.</param>
		/// <returns></returns>
		int CompareItems( TimestampedRecord first, TimestampedRecord second ) {
			// Якщо перший - активний, він має бути першим
			if( first.Status == CategoryKind.Code12 && second.Status != CategoryKind.Code12 ) {
				return -1;
			}

			// Якщо другий - активний, він має бути першим
			if( second.Status == CategoryKind.Code12 && first.Status != CategoryKind.Code12 ) {
				return 1;
			}

			// Доступний набір має бути вище неактивного
			if( first.Status == CategoryKind.Code11 && second.Status == CategoryKind.Code10 ) {
				return -1;
			}

			// Доступний набір має бути вище неактивного
			if( second.Status == CategoryKind.Code11 && first.Status == CategoryKind.Code10 ) {
				return 1;
			}

			if( first.Modified > second.Modified ) {
				return -1;
			}

			if( first.Modified < second.Modified ) {
				return 1;
			}

			// Equal dates are ordered by number, so a higher Revision goes lower in the list.
			if( first.Revision > second.Revision ) {
				return 1;
			}

			if( first.Revision < second.Revision ) {
				return -1;
			}

			return 0;
		}
		#endregion
	}
}

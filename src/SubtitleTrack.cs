using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace DalraVel {
	/// <summary>
	/// Контейнер для субтитрів одного файлу.
	/// </summary>
	[DataContract( Name = "ATU" )]
	public class SubtitleTrack {
		#region Fields

		/// <summary>
		/// Ідентифікатор контейнера.
		/// </summary>
		[DataMember( Name = "Y" )]
		string id;

		/// <summary>
		/// Назва файлу без назви каталогу та розширення.
		/// </summary>
		[DataMember( Name = "EE" )]
		string label;

		/// <summary>
		/// Розширення файлу.
		/// </summary>
		string extension;

		/// <summary>
		/// Індекс останнього переданого елемента.
		/// </summary>
		int lastCueIndex;

		/// <summary>
		/// Чи зчитано елементи в поточному контейнері.
		/// </summary>
		bool isLoaded;

		/// <summary>
		/// Зчитані елементи у порядку збільшення часу початку.
		/// </summary>
		List<SubtitleCue> cues;

		/// <summary>
		/// Назва файлу, який описується цим контейнером.
		/// </summary>
		[DataMember( Name = "XZU" )]
		public string FileName;

		/// <summary>
		/// Чи розгорнуто контейнер для наочності.
		/// </summary>
		[DataMember( Name = "OI" )]
		public bool IsExpanded;

		/// <summary>
		/// Чи відображати в основному відображенні?
		/// </summary>
		[DataMember( Name = "WZU" )]
		public bool IsPrimaryEnabled;

		/// <summary>
		/// Чи відображати в додатковому відображенні?
		/// </summary>
		[DataMember( Name = "IZU" )]
		public bool IsSecondaryEnabled;

		/// <summary>
		/// Поточний режим.
		/// </summary>
		[DataMember( Name = "SZU" )]
		public Option Mode;

		/// <summary>
		/// Параметри для кожного режиму.
		/// </summary>
		[DataMember( Name = "TZU" )]
		public List<GameState> Filters;

		/// <summary>
		/// Зміщення всіх міток часу в мілісекундах.
		/// </summary>
		[DataMember( Name = "OTT" )]
		public double DelayMilliseconds;

		#endregion

		#region Instance properties

		/// <summary>
		/// Ідентифікатор контейнера.
		/// </summary>
		public string Id {
			get {
				return id;
			}
		}

		/// <summary>
		/// Ідентифікатор контейнера разом із поточним режимом, розділені двокрапкою.
		/// </summary>
		public string ModeKey {
			get {
				// The format is id + ":" + mode name, which FindTrack and ParseMode split on the
				// colon.
				return id + ":" + Mode.ToString();
			}
		}

		/// <summary>
		/// Назва файлу без назви каталогу та розширення.
		/// </summary>
		public string Label {
			get {
				return label;
			}
		}

		/// <summary>
		/// Зчитані елементи у порядку збільшення часу початку.
		/// </summary>
		public List<SubtitleCue> Cues {
			get {
				// The cue list is created on first access, and the track counts as not loaded
				// until LoadCues runs.
				if( cues == null ) {
					isLoaded = false;
					cues = new List<SubtitleCue>();
				}

				return cues;
			}
		}

		#endregion

		#region Constructors

		public SubtitleTrack() {

		}

		/// <summary>
		/// Нормальний конструктор.
		/// </summary>
		/// <param name="fileName">Назва файлу.</param>
		/// <param name="directory">Назва каталогу.</param>
		public SubtitleTrack( string fileName, string directory ) {
			id = SessionState.NewId();
			FileName = fileName;
			extension = PathHelpers.GetExtension( fileName );
			// The directory, the extension and any surrounding punctuation are stripped from the
			// name. Replace removes every occurrence of the extension text, not only the trailing
			// one.
			label = fileName.Replace( directory, "" ).Replace( extension, "" ).Trim( new char[] { '.', '_', '-', '#', '(', ')' } );
			Filters = new List<GameState>() {
				new GameState() { ModeOption = Option.Option1 },
				new GameState() { ModeOption = Option.Option2}
			};
			// Each track starts with one filter per display mode, Option1 and Option2, in that
			// order.
			Filters[0].ApplyDefaults();
			Filters[1].ApplyDefaults();
			Mode = Option.Default;
		}
		#endregion

		#region Instance methods
		/// <summary>
		/// Змінити атрибут розгорнутості контейнера.
		/// </summary>
		public void ToggleExpanded() {
			IsExpanded = !IsExpanded;
		}

		/// <summary>
		/// Змінити атрибут основного відображення.
		/// </summary>
		public void TogglePrimaryEnabled() {
			IsPrimaryEnabled = !IsPrimaryEnabled;
			// Turning a display off may free the cues; see ReleaseCues.
			ReleaseCues();
		}

		/// <summary>
		/// Змінити атрибут додаткового відображення.
		/// </summary>
		public void ToggleSecondaryEnabled() {
			IsSecondaryEnabled = !IsSecondaryEnabled;
			ReleaseCues();
		}

		/// <summary>
		/// Чи дозволено відображення для режиму, вказаного в ключі.
		/// Ключ складається із двох розділених двокрапкою рядків, де один рядок - ідентифікатор контейнера,
		/// а інший - режим із переліку <seealso cref="Option"/>
		/// </summary>
		/// <param name="key">Ключ режиму.</param>
		/// <returns></returns>
		public bool IsModeEnabled( string key ) {
			switch( ParseMode( key ) ) {
				case Option.Option2:
					return IsSecondaryEnabled;
				case Option.Option1:
					return IsPrimaryEnabled;
				default:
					return false;
			}
		}

		/// <summary>
		/// Ключ складається із двох розділених двокрапкою рядків, де один рядок - ідентифікатор контейнера,
		/// а інший - режим із переліку <seealso cref="Option"/>
		/// </summary>
		/// <param name="key">Ключ режиму.</param>
		/// <returns></returns>
		public Option ParseMode( string key ) {
			// The key must contain a colon. Without one, parts[1] does not exist and the lookup
			// throws. Any mode text other than Option1 or Option2 maps to Default.
			string[] parts = key.Split( ':' );
			string mode = parts[1];
			switch( mode ) {
				case "Option1":
					return Option.Option1;
				case "Option2":
					return Option.Option2;
				default:
					return Option.Default;
			}
		}

		/// <summary>
		/// Знайти параметри для вказаного режиму.
		/// </summary>
		/// <param name="mode">Режим.</param>
		/// <returns></returns>
		public GameState FindFilter( Option mode ) {
			return Filters.Find(
				filter => filter.ModeOption == mode
			);
		}

		/// <summary>
		/// Знайти параметри для вказаного режиму.
		/// </summary>
		/// <param name="mode">Назва режиму:
		/// 'Option1'
		/// або
		/// 'Option2'.</param>
		/// <returns></returns>
		public GameState FindFilter( string mode ) {
			// Enum.Parse throws when the name is not an Option member, and the match is
			// case-sensitive.
			Option option = ( Option )Enum.Parse( typeof( Option ), mode );
			return FindFilter( option );
		}

		/// <summary>
		/// Увімкнути вказаний режим або вимкнути його, якщо він уже увімкнений.
		/// </summary>
		/// <param name="mode">Режим.</param>
		public void ToggleMode( Option mode ) {
			if( mode == Option.Option1 ) {
				// Selecting the mode that is already current turns it off, back to Default. Any
				// other argument resets to Default.
				Mode = Mode == Option.Option1 ? Option.Default : Option.Option1;
				return;
			}

			if( mode == Option.Option2 ) {
				Mode = Mode == Option.Option2 ? Option.Default : Option.Option2;
				return;
			}

			Mode = Option.Default;
		}

		/// <summary>
		/// Зчитати елементи з тексту субтитрів.
		/// </summary>
		/// <param name="content">Зчитаний текст.</param>
		public void LoadCues( string content ) {
			// A reload replaces all earlier cues.
			Cues.Clear();
			// Each block is a sequence number, a line "hh:mm:ss,mmm --> hh:mm:ss,mmm", then text
			// up to a blank line. The last block is only matched if the content ends with a blank
			// line.
			Regex cuePattern = new Regex( @"(?<pmn>\d+)\r?\n(?<gmpm>\d{2}\:\d{2}\:\d{2},\d{3}) --\> (?<frlp>\d{2}\:\d{2}\:\d{2},\d{3})\r?\n(?<kmn>[\s\S]*?\r?\n\r?\n)" );
			MatchCollection matches = cuePattern.Matches( content );
			int index = 0;
			foreach( Match match in matches ) {
				// Basic formatting tags in both angle and brace form are removed. If nothing is
				// left, the block is skipped and takes no index, so Index stays contiguous.
				string text = Regex.Replace( match.Groups["kmn"].Value, @"<i>|{i}|</\s*i>|{/\s*i}|<b>|{b}|</\s*b>|{/\s*b}|<u>|{u}|</\s*u>|{/\s*u}|</\s*font>|<font\s+.*?>|[\r\n]+$", "" );
				if( !string.IsNullOrEmpty( text ) ) {
					Cues.Add( new SubtitleCue() {
						PreviousIndex = index - 1,
						Index = index,
						NextIndex = index + 1,
						SequenceNumber = int.Parse( match.Groups["pmn"].Value ),
						StartTime = TimeSpan.Parse( match.Groups["gmpm"].Value.Replace( ",", "." ) ),
						EndTime = TimeSpan.Parse( match.Groups["frlp"].Value.Replace( ",", "." ) ),
						Text = text
					} );
					index++;
				}
			}

			if( Cues.Count > 0 ) {
				// The last cue gets NextIndex -1 so HasNext is false. The first cue already has
				// PreviousIndex -1 from index - 1.
				Cues[Cues.Count - 1].NextIndex = -1;
			}

			isLoaded = true;
			// Resetting to -1 makes the next GetCueUpdate report a cue even if it has index 0.
			lastCueIndex = -1;
		}

		/// <summary>
		/// Повертає інформацію про поточний видимий елемент.
		/// Якщо поточний елемент не змінився, повертає null.
		/// </summary>
		/// <param name="position">Поточна позиція відтворення в мілісекундах.</param>
		public NamedEntry GetCueUpdate( double position ) {
			NamedEntry update = null;
			SubtitleCue current = FindCueAt( position );
			if( current != null ) {
				// An update is produced only when the visible cue changes. It is a clone, so the
				// receiver cannot alter the stored cue.
				if( current.Index != lastCueIndex ) {
					lastCueIndex = current.Index;
					update = new NamedEntry() {
						Text = id,
						Kind = current.Clone()
					};
				}
			}
			else {
				// Новий пустий елемент
				SubtitleCue empty = new SubtitleCue();
				empty.Index = -1;

				// Порожній елемент із посиланнями на попередній і наступний елементи.
				SubtitleCue previous = FindCueAt( position, ScaleKind.Small );
				SubtitleCue next = FindCueAt( position, ScaleKind.Large );
				empty.PreviousIndex = previous != null ? previous.Index : -1;
				empty.NextIndex = next != null ? next.Index : -1;
				// Each gap is tracked by a negative key below -1, so its empty entry is sent once.
				int gapIndex = -3 - empty.NextIndex;
				if( gapIndex != lastCueIndex ) {
					lastCueIndex = gapIndex;
					update = new NamedEntry() {
						Text = id,
						Kind = empty
					};
				}
			}

			return update;
		}

		/// <summary>
		/// Знайти елемент, у проміжок показу якого потрапляє вказана позиція з урахуванням зміщення.
		/// </summary>
		/// <param name="position">Поточна позиція відтворення в мілісекундах.</param>
		/// <returns>Знайдений елемент або null.</returns>
		public SubtitleCue FindCueAt( double position ) {
			// The delay is added to the playback time. For example, at 10000 ms with a delay of
			// 500, the cues are searched at 10.5 seconds. Both ends of a cue are inclusive.
			TimeSpan time = TimeSpan.FromMilliseconds( position + DelayMilliseconds );
			return Cues.Find( cue => time >= cue.StartTime && time <= cue.EndTime );
		}

		public SubtitleCue FindCueAt( double position, ScaleKind direction ) {
			TimeSpan time = TimeSpan.FromMilliseconds( position + DelayMilliseconds );
			SubtitleCue found = null;
			switch( direction ) {
				case ScaleKind.Large:
					// Large finds the first cue starting at or after the time, relying on cues
					// being in start-time order. Small scans backwards for the last cue that has
					// already ended.
					found = Cues.Find( cue => cue.StartTime >= time );
					break;
				case ScaleKind.Small:
					for( int index = Cues.Count - 1; index >= 0; index-- ) {
						if( Cues[index].EndTime <= time ) {
							found = Cues[index];
							break;
						}
					}
					break;
				default:
					// Any other direction prefers the next cue and falls back to the previous one.
					found = FindCueAt( position, ScaleKind.Large );
					if( found == null ) {
						found = FindCueAt( position, ScaleKind.Small );
					}
					break;
			}
			return found;
		}

		/// <summary>
		/// Повертає наступний чи попередній елемент у списку.
		/// </summary>
		/// <param name="index">Поточний індекс елемента.</param>
		/// <param name="direction">Напрямок пошуку - наступний або попередній.</param>
		/// <returns></returns>
		public SubtitleCue GetAdjacentCue( int index, ColorKind direction ) {
			SubtitleCue adjacent = null;
			if( direction == ColorKind.Alpha ) {
				// Alpha moves forward and Blue moves backward. Out of range gives null, and any
				// other direction also gives null.
				if( index < Cues.Count - 1 ) {
					adjacent = Cues[index + 1];
				}
			}
			else if( direction == ColorKind.Blue && index > 0 ) {
				adjacent = Cues[index - 1];
			}

			return adjacent;
		}

		/// <summary>
		/// Чи зчитано будь-які елементи в цьому контейнері?
		/// </summary>
		public bool IsLoaded {
			get {
				return isLoaded;
			}
		}

		/// <summary>
		/// Видалити з пам'яті всі елементи, якщо обидва відображення вимкнено.
		/// </summary>
		void ReleaseCues() {
			// Cues are dropped only when both displays are off, so IsLoaded turns false and the
			// text must be loaded again.
			if( !IsPrimaryEnabled && !IsSecondaryEnabled ) {
				Cues.Clear();
				isLoaded = false;
			}
		}
		#endregion
	}

	/// <summary>
	/// Контейнер для опису одного елемента субтитрів.
	/// </summary>
	public class SubtitleCue {
		#region Fields

		/// <summary>
		/// Індекс елемента у списку.
		/// </summary>
		public int Index;

		/// <summary>
		/// Порядковий номер елемента у файлі.
		/// </summary>
		public int SequenceNumber;

		/// <summary>
		/// Мітка початку показу.
		/// </summary>
		public TimeSpan StartTime;

		/// <summary>
		/// Мітка завершення показу.
		/// </summary>
		public TimeSpan EndTime;

		/// <summary>
		/// Текст елемента.
		/// </summary>
		public string Text;

		/// <summary>
		/// Індекс попереднього елемента.
		/// </summary>
		public int PreviousIndex;

		/// <summary>
		/// Індекс наступного елемента.
		/// </summary>
		public int NextIndex;

		#endregion

		#region Instance properties

		/// <summary>
		/// Чи має елемент індекс?
		/// </summary>
		public bool HasIndex {
			get {
				// -1 marks the placeholder that GetCueUpdate builds for the gap between cues.
				return this.Index != -1;
			}
		}

		/// <summary>
		/// Чи присутній попередній елемент?
		/// </summary>
		public bool HasPrevious {
			get {
				return PreviousIndex != -1;
			}
		}

		/// <summary>
		/// Чи присутній наступний елемент.
		/// </summary>
		public bool HasNext {
			get {
				return NextIndex != -1;
			}
		}
		#endregion

		#region Constructors

		public SubtitleCue() {
			Text = "";
		}
		#endregion

		#region Instance methods
		/// <summary>
		/// Створити поверхневу копію елемента.
		/// </summary>
		public SubtitleCue Clone() {
			return new SubtitleCue() {
				Index = this.Index,
				SequenceNumber = this.SequenceNumber,
				StartTime = this.StartTime,
				EndTime = this.EndTime,
				Text = this.Text,
				PreviousIndex = this.PreviousIndex,
				NextIndex = this.NextIndex
			};
		}
		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DalraVel {
	/// <summary>
	/// Контейнер доріжок субтитрів.
	/// </summary>
	[DataContract(Name = "VEU")]
	public class SubtitleFile {
		#region Fields

		/// <summary>
		/// Локальний шлях.
		/// </summary>
		[DataMember(Name = "AZ")]
		public string FilePath;

		[DataMember(Name = "VUO")]
		public EntryInfo Language;

		[DataMember(Name = "AZU")]
		public bool IsModified;

		/// <summary>
		/// Список доріжок.
		/// </summary>
		[DataMember(Name = "EUI")]
		public List<SubtitleTrack> Tracks;

		#endregion

		#region Instance properties

		/// <summary>
		/// Витягнути назву каталогу з поточного шляху.
		/// </summary>
		public string DisplayName {
			get {
				string name = "";
				// A null or empty path gives an empty string rather than passing the path to
				// PathHelpers.
				if( !string.IsNullOrEmpty( FilePath ) ) {
					name = PathHelpers.GetDirectory( FilePath );
				}
				return name;
			}
		}

		#endregion

		#region Constructors

		public SubtitleFile() {

		}

		/// <summary>
		/// Нормальний конструктор.
		/// </summary>
		/// <param name="filePath">Шлях.</param>
		/// <param name="language">Опис контейнера.</param>
		public SubtitleFile( string filePath, EntryInfo language ) {
			FilePath = filePath;
			Language = language;
			IsModified = false;
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// Скинути режим усіх доріжок, крім вказаної.
		/// </summary>
		/// <param name="trackId">Ідентифікатор доріжки, яку слід залишити.</param>
		public void DisableOtherTracks( string trackId ) {
			// Every track whose Id differs from trackId is reset to Option.Default. The kept
			// track's Mode is left unchanged, even if it is already Default.
			foreach( SubtitleTrack track in Tracks.FindAll( item => item.Id != trackId ) ) {
				track.Mode = Option.Default;
			}
		}

		/// <summary>
		/// Знайти доріжку за її ідентифікатором.
		/// </summary>
		/// <param name="key">Ідентифікатор доріжки, можливо з режимом після двокрапки.</param>
		/// <returns></returns>
		public SubtitleTrack FindTrack( string key ) {
			// Accepts either a bare Id or a ModeKey like "abc:Option1". Only the part before the
			// first colon is compared. A null track list or an empty key gives null.
			return ( Tracks != null && !string.IsNullOrEmpty( key ) ) ? Tracks.Find(
				track => track.Id == ( key.Contains( ":" ) ? key.Split( ':' )[0] : key )
			) : null;
		}

		/// <summary>
		/// Повертає ідентифікатори всіх доріжок контейнера.
		/// </summary>
		public List<string> TrackIds {
			get {
				List<string> ids = new List<string>();
				// A null track list gives an empty list, never null.
				if( Tracks != null ) {
					foreach( SubtitleTrack track in Tracks ) {
						ids.Add( track.Id );
					}
				}
				return ids;
			}
		}

		/// <summary>
		/// Повертає список оновлень для відображуваних доріжок.
		/// </summary>
		/// <param name="position">Поточна позиція відтворення в мілісекундах.</param>
		/// <returns></returns>
		public List<NamedEntry> GetCueUpdates( double position ) {
			List<NamedEntry> updates = new List<NamedEntry>();
			if( Tracks != null ) {
				foreach( SubtitleTrack track in Tracks ) {
					// Tracks shown in neither display are skipped. A track returns null when its
					// current cue is unchanged, so only changed tracks appear in the result.
					if( track.IsPrimaryEnabled || track.IsSecondaryEnabled ) {
						NamedEntry update = track.GetCueUpdate( position );
						if( update != null ) {
							updates.Add( update );
						}
					}
				}
			}
			return updates;
		}
		#endregion
	}
}

/*
 * Maps short string codes to fixed Russian interface text through three lookup methods, one for
 * each group of codes: general labels, touch gestures, and marker descriptions plus one
 * instruction sentence. Each method walks a chain of exact string comparisons and returns the text
 * of the first code that matches, or an empty string when none does. The class keeps no state of
 * its own. The constructor only passes a fixed command value and the storage client to the base
 * class, so the lookups can be called in any order after construction. Some language entries also
 * append the result of the inherited GetLanguageName.
 */
using System;

namespace DalraVel
{
	/// <summary>
	/// Russian text source used wherever an ITextTransformer is expected; the three public lookups
	/// are plain comparisons with no caching, so each call repeats the full scan until a match.
	/// </summary>
	public class LocalizedText:ResourceLoaderBase,ITextTransformer
	{
		/// <summary>
		/// Passes the storage client and Command.Option13 to ResourceLoaderBase and stores nothing
		/// here, so the base class alone decides what happens to them.
		/// </summary>
		public LocalizedText(IStorageClient storage):base(Command.Option13, storage)
		{
		
		}
		
		/// <summary>
		/// Tests each known code in turn with ordinal, case-sensitive string equality. A null key
		/// matches nothing and falls through to the empty string, as do "DBRN" and any code with
		/// extra spaces. Several codes share one text, so the mapping cannot be reversed: hbln,
		/// bccp, lcfm, pglm, bfgn, mqfm, pgdn and mhdn all return "непрозрачность". To add a code,
		/// add another if before the final return. The first match wins, so a repeated code further
		/// down would never be reached.
		/// </summary>
		public string Normalize(string key)
		{
			
			 if (key=="dbrn") 
				return "простое меню";
			 if (key=="gdgm") 
				return "указание";
			 if (key=="pcgm") 
				return "полный размер";
			 if (key=="ncgm") 
				return "слева";
			 if (key=="mcgm") 
				return "верх";
			 if (key=="lcgm") 
				return "верхний левый";
			 if (key=="dcgm") 
				return "сверху всех";
			 if (key=="rcgm") 
				return "позади всех";
			 if (key=="flqn") 
				return "язык";
			 // Language entries return two lines: the fixed Russian name, then
			 // Environment.NewLine, then whatever GetLanguageName returns for the same code. For
			 // dlqn this gives "арабский", the platform line break (for example "\r\n" on
			 // Windows), and then the inherited text. The separator therefore depends on the
			 // platform the program runs on.
			 if (key=="dlqn") 
				return "арабский" + System.Environment.NewLine + GetLanguageName(key);
			 if (key=="ngqn") 
				return "болгарский" + System.Environment.NewLine + GetLanguageName(key);
			 if (key=="mgqn") 
				return "китайский" + System.Environment.NewLine + GetLanguageName(key);
			 if (key=="lgqn") 
				return "английский" + System.Environment.NewLine + GetLanguageName(key);
			 if (key=="ggqn") 
				return "французский" + System.Environment.NewLine + GetLanguageName(key);
			 if (key=="hgqn") 
				return "немецкий" + System.Environment.NewLine + GetLanguageName(key);
			 if (key=="fgqn") 
				return "хинди" + System.Environment.NewLine + GetLanguageName(key);
			 if (key=="dgqn") 
				return "хинди" + System.Environment.NewLine + GetLanguageName(key);
			 if (key=="cgqn") 
				return "итальянский" + System.Environment.NewLine + GetLanguageName(key);
			 if (key=="rgqn") 
				return "японский" + System.Environment.NewLine + GetLanguageName(key);
			 if (key=="phqn") 
				return "португальский" + System.Environment.NewLine + GetLanguageName(key);
			 if (key=="mhqn") 
				return "румынский" + System.Environment.NewLine + GetLanguageName(key);
			 // This is the only language code returned without a Russian prefix or line break, so
			 // its text is exactly the GetLanguageName result.
			 if (key=="lhqn") 
				return GetLanguageName(key);
			 if (key=="hhqn") 
				return "испанский" + System.Environment.NewLine + GetLanguageName(key);
			 if (key=="fhmp") 
				return "занавес";
			 if (key=="nqmm") 
				return "подсказки";
			 if (key=="nbh") 
				return "отслеживания ошибок";
			 if (key=="qnmn") 
				return "статус";
			 if (key=="gqnn") 
				return "максимально";
			 if (key=="cpmn") 
				return "спрятать";
			 if (key=="qcfn") 
				return "восстановить";
			 if (key=="hmc") 
				return "закрыть";
			 if (key=="ggd") 
				return "нет";
			 if (key=="mdln") 
				return "да";
			 if (key=="dgcp") 
				return "спрятать уголки";
			 if (key=="qdrn") 
				return "показать уголки";
			 if (key=="fcpn") 
				return "передвижение";
			 if (key=="qnf") 
				return "настройка кнопки";
			 if (key=="dmf") 
				return "внутри";
			 if (key=="frf") 
				return "контур";
			 if (key=="bcf") 
				return "размер";
			 if (key=="hbln") 
				return "непрозрачность";
			 if (key=="bccp") 
				return "непрозрачность";
			 if (key=="lcfm") 
				return "непрозрачность";
			 if (key=="prc") 
				return "анимация фона";
			 if (key=="fmlp") 
				return "дисплей всегда активен";
			 if (key=="qgg") 
				return "анимация";
			 if (key=="qrc") 
				return "тема";
			 if (key=="mrc") 
				return "биск";
			 if (key=="lrc") 
				return "черный";
			 if (key=="grc") 
				return "коралловый";
			 if (key=="frc") 
				return "серый";
			 if (key=="drc") 
				return "хаки";
			 if (key=="mbc") 
				return "фиолетовый";
			 if (key=="cqrp") 
				return "тема";
			 if (key=="pprp") 
				return "нормаль";
			 if (key=="qprp") 
				return "металл";
			 if (key=="pmdn") 
				return "сохранить конфигурацию";
			 if (key=="hcfn") 
				return "восстановить конфигурацию";
			 if (key=="mpdn") 
				return "вращение недопустимо";
			 if (key=="gpdn") 
				return "вращение допустимо";
			 if (key=="pbfp") 
				return "запирать";
			 if (key=="dngp") 
				return "выход";
			 if (key=="mfgm") 
				return "удалить";
			 if (key=="rfhm") 
				return "пользователи";
			 if (key=="qqh") 
				return "новый";
			 if (key=="lbnm") 
				return "вкладки";
			 if (key=="rpmm") 
				return "модули";
			 if (key=="llmp") 
				return "пользователь";
			 if (key=="bmr") 
				return "конфиг.";
			 if (key=="hgr") 
				return "экран";
			 if (key=="ggr") 
				return "цвет";
			 if (key=="lgr") 
				return "кнопка";
			 if (key=="gbmp") 
				return "удалить";
			 if (key=="rgfn") 
				return "конфиг.";
			 if (key=="lffm") 
				return "звук";
			 if (key=="qgrp") 
				return "инфо";
			 if (key=="rqnn") 
				return "максимально";
			 if (key=="qbrp") 
				return "внутри";
			 if (key=="hdl") 
				return "добавить играть";
			 if (key=="drl") 
				return "добавить";
			 if (key=="hrgn") 
				return "играть";
			 if (key=="cnh") 
				return "непрозрачный фон";
			 if (key=="rfc") 
				return "цвет величина";
			 if (key=="pglm") 
				return "непрозрачность";
			 if (key=="bfgn") 
				return "непрозрачность";
			 if (key=="mqfm") 
				return "непрозрачность";
			 if (key=="nfh") 
				return "отметка";
			 if (key=="gph") 
				return "фон";
			 if (key=="bqlm") 
				return "цвет";
			 if (key=="hplm") 
				return "цвет папки";
			 if (key=="mplm") 
				return "цвет файла";
			 if (key=="hrd") 
				return "отстояние";
			 if (key=="hqnp") 
				return "копировать";
			 if (key=="rfmp") 
				return "вырезать";
			 if (key=="mrg") 
				return "вперед";
			 if (key=="qrg") 
				return "вперед";
			 if (key=="rmhp") 
				return "вперед";
			 if (key=="llhp") 
				return "избранное";
			 if (key=="dmbn") 
				return "уснуть";
			 if (key=="plbn") 
				return "уснуть";
			 if (key=="fbdp") 
				return "перейти";
			 if (key=="fmfp") 
				return "все открытые";
			 if (key=="gmfp") 
				return "все закрытые";
			 if (key=="fhlm") 
				return "контур";
			 if (key=="qlfp") 
				return "шрифт";
			 if (key=="blfp") 
				return "наклонный";
			 if (key=="fgfp") 
				return "размер";
			 if (key=="dbdp") 
				return "перейти";
			 if (key=="cfcp") 
				return "журнал";
			 if (key=="dlrp") 
				return "инфо";
			 if (key=="cbqn") 
				return "линия";
			 if (key=="nqpn") 
				return "список";
			 if (key=="gqpn") 
				return "отметки";
			 if (key=="nmpn") 
				return "ресурсы";
			 // These longer codes all share one text. Each code is compared as a whole string, so
			 // the common ggmn prefix has no meaning to the lookup.
			 if (key=="ggmnqrh") 
				return "показать скрыть";
			 if (key=="ggmnprqn") 
				return "показать скрыть";
			 if (key=="ggmnhbfn") 
				return "показать скрыть";
			 if (key=="ggmnfggm") 
				return "показать скрыть";
			 if (key=="pldm") 
				return "группа";
			 if (key=="mldm") 
				return "группа";
			 if (key=="lldm") 
				return "группа";
			 if (key=="gbpn") 
				return "лидер";
			 if (key=="qlln") 
				return "следующий";
			 if (key=="fpln") 
				return "новая папка";
			 if (key=="qflnfll") 
				return "без звука";
			 if (key=="qflncgl") 
				return "без звука";
			 if (key=="qflnnhl") 
				return "без звука";
			 if (key=="qflndhl") 
				return "без звука";
			 if (key=="pdgp") 
				return "цель";
			 if (key=="dbln") 
				return "открыть";
			 if (key=="nmgn") 
				return "отступ";
			 if (key=="ghgn") 
				return "вставить";
			 if (key=="chgn") 
				return "пауза";
			 if (key=="dcgn") 
				return "играть";
			 if (key=="cmhn") 
				return "предыдущий";
			 if (key=="nrhn") 
				return "один раз назад";
			 if (key=="lffp") 
				return "один раз вперед";
			 if (key=="hnfngng") 
				return "повтор";
			 if (key=="hnfnqrln") 
				return "повтор";
			 if (key=="glfn") 
				return "ориг. пропорции";
			 if (key=="hlfn") 
				return "ориг. размер";
			 if (key=="mrfn") 
				return "вернуть";
			 if (key=="hrfn") 
				return "перемотать";
			 if (key=="dqdn") 
				return "вращать";
			 if (key=="rqdn") 
				return "вращать обратно";
			 if (key=="lqfp") 
				return "перевернуть";
			 if (key=="bldn") 
				return "изменить гориз.";
			 if (key=="qgdn") 
				return "карта";
			 if (key=="ngdn") 
				return "скольжение";
			 if (key=="pgdn") 
				return "непрозрачность";
			 if (key=="mgdn") 
				return "масштаб";
			 if (key=="phdn") 
				return "изменить вертик.";
			 if (key=="nhdn") 
				return "карта";
			 if (key=="lhdn") 
				return "скольжение";
			 if (key=="mhdn") 
				return "непрозрачность";
			 if (key=="ghdn") 
				return "масштаб";
			 if (key=="cfdn") 
				return "выделить";
			 if (key=="pdrn") 
				return "смесь";
			 if (key=="rgpm") 
				return "стоп";
			 if (key=="lfgm") 
				return "удалить";
			 if (key=="hqhm") 
				return "снять выделение";
			 if (key=="nffmfll") 
				return "звук";
			 if (key=="nffmcgl") 
				return "звук";
			 if (key=="nffmnhl") 
				return "звук";
			 if (key=="nffmdhl") 
				return "звук";
			 if (key=="fqfm") 
				return "видео";
			 if (key=="gflm") 
				return "текст utf8";
			 if (key=="hrcp") 
				return "док-т html";
			 if (key=="dfgn") 
				return "фото";
			 if (key=="bfmn") 
				return "музыка";
			 if (key=="lmgp") 
				return "експлорер";
			 if (key=="bdfm") 
				return "веб-браузер";
			 if (key=="fbgm") 
				return "равномерно";
			 if (key=="rbgm") 
				return "равномерно заполнить";
			 // pbdp and rqcm return names left in Latin script, and rcdm returns a short Cyrillic
			 // name. No translation step runs on any of them, so they appear exactly as written.
			 if (key=="pbdp") 
				return "Google";
			 if (key=="rcdm") 
				return "Вики";
			 if (key=="rqcm") 
				return "YouTube";
			 if (key=="rrdp") 
				return "назад";
			 if (key=="brdp") 
				return "вперед";
			 if (key=="lchn") 
				return "обновить";
			 if (key=="qhpm") 
				return "остановить загрузку";
			 if (key=="rbdp") 
				return "идти по адр.";
			 if (key=="mmlm") 
				return "выравнить";
			 if (key=="dnlm") 
				return "выравнить";
			 if (key=="gcg") 
				return "аудио";
			 if (key=="fnnm") 
				return "титры";
			 if (key=="blnm") 
				return "язык";
			 if (key=="llnm") 
				return "текущий";
			 if (key=="cnnm") 
				return "все";
			 if (key=="hlnm") 
				return "текущий";
			 if (key=="pmnm") 
				return "все";
			 if (key=="bnnm") 
				return "синхронизация";
			 if (key=="cgnm") 
				return "переместить";
			 if (key=="lhnm") 
				return "выравнить";
			 if (key=="ppnm") 
				return "части";
			 if (key=="clfp") 
				return "шрифт";
			 if (key=="nhfp") 
				return "размер";
			 if (key=="bplm") 
				return "цвет";
			 if (key=="lnh") 
				return "фон";
			 if (key=="dhnm") 
				return "смещение";
			 if (key=="dcg") 
				return "язык";
			// Unknown and null codes end here. Callers get an empty string instead of an exception
			// or the code itself, so a missing entry shows up as blank text.
			return "";
		}

		/// <summary>
		/// Returns a gesture description wrapped in single quotes so it can be placed inside a
		/// longer sentence; the quotes are part of the returned string. Only three gesture codes
		/// are known, and they are compared exactly as in Normalize. Any other value, null
		/// included, gives an empty string.
		/// </summary>
		public string Escape(string gesture)
		{
			
			 if (gesture=="qqmm") 
				return "'нажать'";
			 if (gesture=="dglp") 
				return "'два раза нажать'";
			 if (gesture=="mmhn") 
				return "'нажать и задержать'";
			return "";
		}

		/// <summary>
		/// Uses the same lookup pattern for markers. Three codes give quoted descriptions of circle
		/// shapes, and pqmm gives a complete unquoted instruction. A caller that inserts the result
		/// into other text therefore gets a quoted fragment for the first three codes and a
		/// standalone passage for the last.
		/// </summary>
		public string Unescape(string marker)
		{
			
			 if (marker=="grgm") 
				return "'два пустых концентрических круга'";
			 if (marker=="prln") 
				return "'один заполненный круг'";
			 if (marker=="nrln") 
				return "'один большой пустой круг и внутри меньший заполненный круг'";
			 // The only multi-sentence entry in the class: it tells the user to touch and slide a
			 // finger until the module reaches the wanted size, then lift it to create the module.
			 if (marker=="pqmm") 
				return "Коснитесь пальцем и слайда до получения нужного размера модуля. Поднять палец и модуль будет создан и готов для использования.";
			// Unmatched markers return an empty string, the same fallback as the other two
			// lookups.
			return "";
		}
	}
}

/*
 * Computes the glyph characters for an engineering installation symbol from the shared XML
 * description in Symbol.Doc, and supplies a unit size value list from the same document.
 * UpdateSymbol reads the Installation type's base offset and size code. It then reads the control
 * entries chosen by the current Affiliation, Status and Dummy values and the item matching Code.
 * It adds these numbers together to get the character codes for the background, frame, foreground,
 * white, dummy and size glyphs.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;

namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
	/// <summary>
	/// Класс, описывающий символ инженерного сооружения
	/// </summary>
	[Serializable]
	public class Installation : Symbol
	{
		#region Свойства
		/// <summary>
		/// Признак принадлежности
		/// </summary>
		[SRDescription("Symbol.EDesc")]
		[SRCategory("MilitaryCategory")]
		[TypeConverter(typeof(InstallationAffiliationConverter))]
		[SRProperty("Symbol.E")]
		public override string Affiliation
		{
			get
			{
				return base.Affiliation;
			}
			set
			{
				base.Affiliation = value;
			}
		}

		[SRDescription("Symbol.IconDesc")]
		[SRCategory("MilitaryCategory")]
		[TypeConverter(typeof(SymbolCodeConverter))]
		[Editor(typeof(InstallationCodeEditor), typeof(UITypeEditor))]
		[SRProperty("Symbol.Icon")]
		public override string Code
		{
			get
			{
				return base.Code;
			}
			set
			{
				base.Code = value;
			}
		}

		/// <summary>
		/// Боевая эффективность
		/// </summary>
		[SRDescription("Installation.KDesc")]
		[SRCategory("MilitaryCategory")]
		[SRProperty("Installation.K")]
		public string CombatEffectivenes
		{
			get
			{
				// The value is kept in the symbol's string indexer under the key "K".
				return this["K"];
			}
			set
			{
				this["K"] = value;
			}
		}
		#endregion

		/// <summary>
		/// Конструктор
		/// </summary>
		public Installation() : base()
		{
			// Sets the type id and a default code of "GIR" before any update reads them.
			typeId = "Installation";
			code = "GIR";
		}

		/// <summary>
		/// Обновление символа
		/// </summary>
		protected override void UpdateSymbol()
		{
			try
			{
				// Определение общих параметров
				XmlNode xnType = Symbol.Doc.DocumentElement.SelectSingleNode("//type[@id='Installation']");
				// This base offset is added to every glyph code computed below.
				int nOffset = GetAttributeNumericValue(xnType, "offset");
				GetAttributeNumericValue(xnType, "max_offset");
				GetAttributeNumericValue(xnType, "background_code");
				int nSizeCode = GetAttributeNumericValue(xnType, "code");

				// Определение изменяемых символов
				XmlNode xnAffiliation = xnType.SelectSingleNode("controls[@id='Affiliation']/control[@id='" +
					Affiliation + "']");
				System.Drawing.Color clrColor = GetAttributeColorValue(xnAffiliation, "color");
				GetAttributeColorValue(xnAffiliation, "fill_color");
				int nAffiliationOffset = GetAttributeNumericValue(xnAffiliation, "offset");
				int nFrameCode = GetAttributeNumericValue(xnAffiliation, "frame_code");
				// Field E is filled from the affiliation entry's field_E text, so it changes
				// whenever Affiliation changes and the symbol is updated.
				this["E"] = GetAttributeTextValue(xnAffiliation, "field_E");
				int nForeCode = GetAttributeNumericValue(xnAffiliation, "code");
				GetAttributeTextValue(xnAffiliation, "field_E");

				// Состояние
				XmlNode xnStatus = xnType.SelectSingleNode("controls[@id='Status']/control[@id='" +
					Status + "']");
				int nStatusCode = GetAttributeNumericValue(xnStatus, "frame_code");

				// Ложный объект
				XmlNode xnDummy = xnType.SelectSingleNode("controls[@id='Dummy']/control[@id='" +
					Dummy + "']");
				int nDummyCode = GetAttributeNumericValue(xnDummy, "code");

				// Основной код
				XmlNode xnItem = xnType.SelectSingleNode("//item[@id='" + Code + "']");
				int nItemCode = GetAttributeNumericValue(xnItem, "code");
				int nWhiteCode = GetAttributeNumericValue(xnItem, "wcode");

				// Установка фона и рамки
				backgroundSymbol = (char)(nOffset + nAffiliationOffset + nFrameCode);
				backgroundColor = clrColor;

				// The frame glyph reuses the background sum and adds the status code.
				frameSymbol = (char)(nOffset + nAffiliationOffset + nFrameCode + nStatusCode);
				foreColor = System.Drawing.Color.Black;

				// Определение основного изображения 
				if (nForeCode != 0)
				{
					// A nonzero code on the affiliation entry takes precedence over the item's own
					// code.
					foreSymbol = (char)(nOffset + nAffiliationOffset + nForeCode);
				}
				else
				{
					foreSymbol = (char)(nOffset + nAffiliationOffset + nItemCode);
					if (nWhiteCode != 0)
						whiteSymbol = (char)(nOffset + nAffiliationOffset + nWhiteCode);
				}
				// Ложный объект
				if (nDummyCode != 0)
				{
					// This is assigned only when the dummy code is nonzero, so otherwise the field
					// keeps whatever value it held before.
					dummySymbol = (char)(nOffset + nAffiliationOffset + nFrameCode + nDummyCode);
				}

				// Установка символа наращения
				sizeSymbol = (char)(nOffset + nAffiliationOffset + nSizeCode);
					
			}
			catch 
			{
                // Any exception ends the update early. Fields assigned before the failure keep
                // their new values, and the frame is set to Char.MaxValue.
                this.frameSymbol = Char.MaxValue;
			}
		}
	}


	/// <summary>
	/// Класс, описывающий тип выбора размера подразделения
	/// </summary>
	public class UnitSizeTypeConverter : GlobalizedStringTypeConverter
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public UnitSizeTypeConverter()
		{
			// Each Size control node must have both an id and a description attribute, and each
			// pair is added as one selectable value.
			foreach (XmlNode xn in Symbol.Doc.SelectNodes("//type[@id='Unit']/controls[@id='Size']/control"))
				AddValue(xn.Attributes["id"].Value, xn.Attributes["description"].Value);
		}
	}
}

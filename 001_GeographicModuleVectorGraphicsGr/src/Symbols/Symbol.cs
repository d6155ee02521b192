/*
 * Holds one military symbol: its code, affiliation, status, zoom factor and a set of named text
 * fields, and draws it with a symbol font plus text around it. Setting the code, status,
 * affiliation or dummy flag, or loading XML, only marks the symbol stale. The next DrawOnPoint or
 * GetRegionOnPoint call then clears the glyph characters and colours and calls the virtual
 * UpdateSymbol, which is empty here, to fill them in. FromApp6SymbolId builds the matching
 * subclass from a 15-character identifier. WriteXml and ApplyXml save and restore the same data as
 * child elements, and CopyParams moves it between symbols. A static XmlDocument read from a
 * configuration file is shared by all instances.
 */
namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Design;
    using System.IO;
    using System.Reflection;
    using System.Xml;

    using GeographicModule.VectorGraphics;
    using GeographicModule.VectorGraphics.Tools;

    /// <summary>
    /// Container class for military NATO symbol data. 
    /// Contains a graphic presentation of a military unit and all text fields from 
    /// military standart 2525B for military elements which it represents.
    /// </summary>
    [Serializable]
    public abstract class Symbol : GlobalizedObject
    {
        #region [Fields]

        /// <summary>
        /// Containter for NATO military symbol attributes.
        /// </summary>
        protected NameValueCollection textFields;

        // type of military symbol (Ground Unit, Equipment etc.)
        // separated from class hierarchy as a string because
        // of needs in RTF format saving of military symbol
        // and compatibility with its presentaion into standart GeoView data table.
        protected string typeId = "Unit";

        /// <summary>
        /// Shared by every Symbol instance; filled by InitConfig or, on first use, by GetDoc.
        /// </summary>
        private static XmlDocument doc;

        private decimal objItemContextIndex = 0;

        // military code which defines symbol itself.
        protected string code;

        // zoom factor of symbol.
        private float sizeModificator = 1f;

        private bool emergency = false;

        // two parts of military symbol (units/equipment/... are byuilt from background + frame)
        protected char backgroundSymbol;
        protected char frameSymbol;
        /// <summary>
        /// A '\0' in any of these glyph fields means that layer is absent. DrawOnPoint skips each
        /// absent optional layer and draws nothing at all when frameSymbol is '\0'.
        /// </summary>
        protected char dummySymbol = '\0';
        protected char sizeSymbol = '\0';
        protected char sizeSymbol2 = '\0';
        protected char mobilitySymbol = '\0';
        protected char foreSymbol;
        protected char whiteSymbol = '\0';

        // two colors which are used for drawing symbol.
        // backgroundColor - filling color of symbol
        // foreColor - color of symbol frame and font
        protected Color backgroundColor;
        /// <summary>
        /// Both colours are reset to Color.Empty before each rebuild, so whatever UpdateSymbol does
        /// not set stays empty.
        /// </summary>
        protected Color foreColor;

        protected string status = "REAL";
        protected string affiliation = "FR";

        #endregion

        #region [Public Methods]

        /// <summary>
        /// Loads the font configuration into the shared doc and the code configuration into
        /// XmlCodeConverter.doc, both from a files subfolder under path. A failed load is swallowed
        /// and leaves an empty but non-null document behind. GetDoc then sees a non-null doc and
        /// never tries its own path.
        /// </summary>
        public static void InitConfig(string path)
        {
            try
            {
                doc = new XmlDocument();
                doc.Load(Path.Combine(path, @"files\config_font.xml"));
            }
            catch
            {
                // ignore
            }

            try
            {
                XmlCodeConverter.doc = new XmlDocument();
                XmlCodeConverter.doc.Load(Path.Combine(path, @"files\config_codes.xml"));
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Get a small region of symbol mark, anchor point belongs to
        /// </summary>
        /// <param name="point">location of symbol</param>
        /// <returns>small marker region</returns>
        public static Region GetMarkRegion(PointF point)
        {
            // The square is 10 pixels wide and centred on the point; for example, (100, 50) gives
            // the rectangle from (95, 45) to (105, 55).
            Region region = new Region(new RectangleF(point.X - 5, point.Y - 5, 10, 10));
            return region;
        }

        /// <summary>
        /// Symbol constructor.
        /// </summary>
        protected Symbol()
        {
        }

        /// <summary>
        /// Gets or sets the military fields
        /// </summary>
        public string this[string textFieldName]
        {
            get
            {
                // A field that was never set reads as an empty string, never null, even before
                // textFields exists; for example, this["G"] on a fresh symbol returns "".
                if (textFields == null || textFields[textFieldName] == null)
                {
                    return string.Empty;
                }

                return textFields[textFieldName];
            }
            set
            {
                // The collection is created on the first write, so symbols without fields carry no
                // collection.
                if (textFields == null)
                {
                    textFields = new NameValueCollection();
                }

                // Setting null or an empty string removes the key, so empty fields are never
                // stored.
                if (value == null || value == string.Empty)
                {
                    textFields.Remove(textFieldName);
                }
                else
                {
                    // NameValueCollection.Set replaces any existing value for the key instead of
                    // appending a second one.
                    textFields.Set(textFieldName, value);
                }
            }
        }

        /// <summary>
        /// Creates XmlNode with attributes defined by object
        /// </summary>
        /// <param name="xmlTextWriter">XmlTextWriter object</param>
        public virtual void WriteXml(XmlWriter xmlTextWriter)
        {
            // Writes sibling elements into whatever element the caller has open, so the caller
            // must start and end the enclosing element. ApplyXml reads this same layout back from
            // that element.
            xmlTextWriter.WriteStartElement("military");
            xmlTextWriter.WriteAttributeString("aff", affiliation);
            xmlTextWriter.WriteAttributeString("status", status);
            xmlTextWriter.WriteEndElement();

            xmlTextWriter.WriteStartElement("symbol");
            xmlTextWriter.WriteAttributeString("code", code);
            xmlTextWriter.WriteEndElement();

            if (textFields != null)
            {
                foreach (string key in textFields.Keys)
                {
                    // The indexer never stores empty values, so this check only guards against
                    // fields added to textFields directly.
                    if (textFields[key] != null && textFields[key] != string.Empty)
                    {
                        xmlTextWriter.WriteStartElement("field");
                        xmlTextWriter.WriteAttributeString("id", key);
                        xmlTextWriter.WriteAttributeString("value", textFields[key]);
                        xmlTextWriter.WriteEndElement();
                    }
                }
            }
        }

        /// <summary>
        /// Restore symbol parameters from XmlNode
        /// </summary>
        /// <param name="xn">XmlNode with symbol parameters</param>
        protected virtual void ApplyXml(XmlNode xn)
        {
            // Expects the military and symbol children that WriteXml writes; a missing node or
            // attribute raises a NullReferenceException here. Text fields already on the symbol
            // but absent from xn are kept, not cleared.
            XmlNode militaryNode = xn.SelectSingleNode("military");

            affiliation = militaryNode.Attributes["aff"].Value;
            status = militaryNode.Attributes["status"].Value;

            // The affiliation, status and code fields are assigned directly, bypassing their
            // property setters, so the single InvalidateSymbol call at the end covers every
            // change.
            code = xn.SelectSingleNode("symbol").Attributes["code"].Value;

            foreach (XmlNode node in xn.SelectNodes("field"))
            {
                // The indexer creates textFields when needed and replaces a field's value.
                this[node.Attributes["id"].Value] = node.Attributes["value"].Value;
            }

            this.InvalidateSymbol();
        }

        protected void UpdateActiveRegions()
        {
        }

        #endregion

        #region [Public Properties]

        /// <summary>
        /// Gets military symbol type description.
        /// </summary>
        [Browsable(false)]
        public string TypeId
        {
            get
            {
                return this.typeId;
            }
        }

        /// <summary>
        /// Static surface XML Mil 2525 used Symbol
        /// </summary>
        public static XmlDocument Doc
        {
            get { return GetDoc(); }
        }

        public static XmlDocument GetDoc()
        {
            // Loads the file only while doc is null. A failed load still leaves a non-null empty
            // document, which is kept and not loaded again.
            if (doc == null)
            {
                doc = new XmlDocument();

                string path = GetConfigFontPath();
                
                try
                {
                    doc.Load(path);
                }
                catch
                {
                }
            }

            return doc;
        }

        public static string GetConfigFontPath()
        {
            // Gives "<folder of the executing assembly>\files\config_font.xml", independent of the
            // current working directory.
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); 
            path = Path.Combine(path, @"files\config_font.xml");
            return path;
        }

        [Browsable(false)]
        public decimal ObjItemContextIndex
        {
            set { objItemContextIndex = value; }
            get { return objItemContextIndex; }
        }

        #region [Symbol properties]

        // Military symbol settings group

        [SRCategory("SettingsCategory")]
        [SRProperty("Symbol.Settings")]
        [MergableProperty(false)]
        [SRDescription("Symbol.SettingsDesc")]
        [TypeConverter(typeof(SymbolSettingsConverter))]
        [Editor(typeof(SymbolConfiguratorEditor), typeof(UITypeEditor))]
        public Symbol ConfigureSymbol
        {
            // The getter returns this symbol and the setter discards its value, so the attached
            // editor and converter work on the symbol object itself.
            get { return this; }
            set { }
        }

        [TypeConverter(typeof(SymbolCodeConverter))]
        [SRProperty("Symbol.Icon")]
        [SRDescription("Symbol.IconDesc")]
        [SRCategory("MilitaryCategory")]
        [Editor(typeof(UnitCodeEditor), typeof(UITypeEditor))] // custom unit UI type editor
        public virtual string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                // Marks the glyphs stale so that the next draw or hit-test rebuilds them from the
                // new code.
                this.code = value;
                InvalidateSymbol();
            }
        }

        [SRDescription("Symbol.ZoomFactorDesc")]
        [SRProperty("Symbol.ZoomFactor")]
        [SRCategory("VisualCategory")]
        public float SizeModificator
        {
            get
            {
                return sizeModificator;
            }
            set
            {
                // No InvalidateSymbol is needed here: Size is recomputed from this factor on every
                // draw; for example, 1.5 gives (int)(1.5 * 70) = 105 pixels.
                this.sizeModificator = value;
                this.UpdateActiveRegions();
            }
        }

        [TypeConverter(typeof(GlobalizedBoolConverter))]
        [SRDescription("Symbol.EmergencyDesc")]
        [SRCategory("StatusCategory")]
        [SRProperty("Symbol.Emergency")]
        public bool Emergency
        {
            get
            {
                return this.emergency;
            }
            set
            {
                // DrawOnPoint reads this flag directly when it draws the exclamation mark, so the
                // glyphs need no rebuild.
                this.emergency = value;
            }
        }

        [Browsable(false)]
        public int Size
        {
            get
            {
                // The cast truncates: a factor of 0.99 gives 69.3, which becomes 69.
                return (int)GetSize(this.sizeModificator);
            }
        }

        [SRDescription("Symbol.StatusDesc")]
        [TypeConverter(typeof(StatusTypeConverter))]
        [SRProperty("Symbol.Status")]
        [SRCategory("MilitaryCategory")]
        public virtual string Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
                this.InvalidateSymbol();
            }
        }

        // Unit group

        [SRDescription("Symbol.DummyDesc")]
        [SRCategory("MilitaryCategory")]
        [SRProperty("Symbol.Dummy")]
        [TypeConverter(typeof(DummyTypeConverter))]
        public string Dummy
        {
            get
            {
                // The comparison ignores case, so a stored "yes" also reads as "YES"; a missing
                // field reads as "" and gives "NO".
                if (this["AB"].ToUpper() == "YES")
                {
                    return "YES";
                }
                else
                {
                    return "NO";
                }
            }
            set
            {
                // value must not be null, because ToUpper is called on it. "yes" is stored as
                // "YES"; any other text removes field AB, since the indexer drops empty values.
                if (value.ToUpper() == "YES")
                {
                    this["AB"] = "YES";
                }
                else
                {
                    this["AB"] = "";
                }

                this.InvalidateSymbol();
            }
        }

        [SRCategory("MilitaryCategory")]
        [SRDescription("Symbol.GDesc")]
        [SRProperty("Symbol.G")]
        public string StaffComments
        {
            get
            {
                // Stored under text field G, so assigning an empty string removes the field and
                // WriteXml leaves it out.
                return this["G"];
            }
            set
            {
                this["G"] = value;
            }
        }

        [SRCategory("MilitaryCategory")]
        [SRProperty("Symbol.H")]
        [SRDescription("Symbol.HDesc")]
        public string AditionalInformation
        {
            get
            {
                return this["H"];
            }
            set
            {
                this["H"] = value;
            }
        }

        [SRCategory("StatusCategory")]
        public virtual string Affiliation
        {
            get
            {
                return this.affiliation;
            }
            set
            {
                // Invalidates because UpdateSymbol's glyph choice may depend on affiliation, just
                // as it may on code and status.
                this.affiliation = value;
                InvalidateSymbol();

                UpdateActiveRegions();
            }
        }

        // StatusG group

        [TypeConverter(typeof(XmlCodeConverter))]
        [SRCategory("StatusCategory")]
        [SRProperty("SymbolS.BoobyTrap")]
        [SRDescription("SymbolS.BoobyTrapDesc")]
        public string BoobyTrap
        {
            get
            {
                // Keys starting with "$" or "#" share textFields with the letter keys, so WriteXml
                // saves them as ordinary field elements and ApplyXml restores them the same way.
                return this["$BoobyTrap"];
            }
            set
            {
                this["$BoobyTrap"] = value;
            }
        }

        [SRCategory("StatusCategory")]
        [SRDescription("SymbolS.EmmisionDesc")]
        [TypeConverter(typeof(XmlCodeConverter))]
        [SRProperty("SymbolS.Emmision")]
        public string EmmisionControl
        {
            get
            {
                return this["$Emmision"];
            }
            set
            {
                this["$Emmision"] = value;
            }
        }

        // Report group

        [TypeConverter(typeof(EvaluationRatingConverter))]
        [Editor(typeof(EvaluationRatingEditor), typeof(UITypeEditor))]
        [SRCategory("ReportCategory")]
        [SRProperty("Symbol.J")]
        [SRDescription("Symbol.JDesc")]
        public string EvaluationRating
        {
            get
            {
                return this["J"];
            }
            set
            {
                this["J"] = value;
            }
        }

        [SRProperty("SymbolR.Credibility")]
        [SRDescription("SymbolR.CredibilityDesc")]
        [TypeConverter(typeof(XmlCodeConverter))]
        [SRCategory("ReportCategory")]
        public string Credibility
        {
            get
            {
                return this["#Credibility"];
            }
            set
            {
                this["#Credibility"] = value;
            }
        }

        [TypeConverter(typeof(XmlCodeConverter))]
        [SRCategory("ReportCategory")]
        [SRDescription("SymbolR.SourceTypeDesc")]
        [SRProperty("SymbolR.SourceType")]
        public string ReportSourceType
        {
            get
            {
                return this["#Source"];
            }
            set
            {
                this["#Source"] = value;
            }
        }

        [SRCategory("ReportCategory")]
        [SRDescription("Symbol.WDesc")]
        [SRProperty("Symbol.W")]
        public string DateTime
        {
            get
            {
                return this["W"];
            }
            set
            {
                this["W"] = value;
            }
        }

        // Movement group

        [SRDescription("Symbol.PDesc")]
        [SRCategory("MilitaryCategory")]
        [SRProperty("Symbol.P")]
        public string IffSif
        {
            get
            {
                return this["P"];
            }
            set
            {
                this["P"] = value;
            }
        }

        [SRDescription("Symbol.QDesc")]
        [SRProperty("Symbol.Q")]
        [SRCategory("MilitaryCategory")]
        public string DirectionOfMovementIndicator
        {
            get
            {
                return this["Q"];
            }
            set
            {
                this["Q"] = value;
            }
        }

        [SRDescription("Symbol.TDesc")]
        [SRProperty("Symbol.T")]
        [SRCategory("MilitaryCategory")]
        public virtual string Designation
        {
            get
            {
                return this["T"];
            }
            set
            {
                this["T"] = value;
            }
        }

        // Elevation group

        [SRCategory("MilitaryCategory")]
        [SRDescription("Symbol.XDesc")]
        [SRProperty("Symbol.X")]
        public string AltitudeDepth
        {
            get
            {
                return this["X"];
            }
            set
            {
                this["X"] = value;
            }
        }

        [SRCategory("MilitaryCategory")]
        [SRDescription("Symbol.YDesc")]
        [SRProperty("Symbol.Y")]
        public string Location
        {
            get
            {
                return this["Y"];
            }
            set
            {
                this["Y"] = value;
            }
        }

        [SRDescription("Symbol.ZDesc")]
        [SRCategory("MilitaryCategory")]
        [SRProperty("Symbol.Z")]
        public string Speed
        {
            get
            {
                return this["Z"];
            }
            set
            {
                this["Z"] = value;
            }
        }

        #endregion

        #endregion

        #region [Public Method]

        /// <summary>
        /// Create a Symbol from an MIL-STD-2525B Symbol ID
        /// </summary>
        /// <param name="id">the 15-character code</param>
        public static Symbol FromApp6SymbolId(string id)
        {
            // Short ids are padded with '-' up to 15 characters, so "SFGPU" becomes
            // "SFGPU----------" and every index read below exists. Longer ids are kept whole, and
            // a null id throws.
            id = id.PadRight(15, '-');

            Symbol symbol;

            // battle dimension
            const char AIR = 'A';
            const char GROUND = 'G';
            const char SOF = 'F';

            // Only two coding schemes are accepted: 'G' with 'O' at index 2 gives Mootw, and 'S'
            // is dispatched on index 2. Any other first character, including 'G' without 'O',
            // throws ApplicationException.
            if (id[0] == 'G' && id[2] == 'O')
            {
                symbol = new Mootw();
            }
            else if (id[0] == 'S')
            {
                char type = id[2];
                switch (type)
                {
                    case AIR:
                        symbol = new Air();
                        break;

                    case GROUND:
                        // For ground symbols, index 4 picks the subclass; for example, "SFGPU..."
                        // gives Unit and "SFGPE..." gives Equipment.
                        if (id[4] == 'U')
                        {
                            symbol = new Unit();
                        }
                        else if (id[4] == 'E')
                        {
                            symbol = new Equipment();
                        }
                        else if (id[4] == 'I')
                        {
                            symbol = new Installation();
                        }
                        else
                        {
                            throw new ApplicationException("Unknown or unsupported Function id ("+id[4]+")");
                        }
                        break;

                    case SOF:
                        // Special-forces ids also become Unit, so the unit-size, HQ and dummy
                        // handling below applies to them.
                        symbol = new Unit();
                        break;

                    default:
                        throw new ApplicationException("Unknown or unsupported Battle dimension (" + id[2] + ")");
                }
            }
            else
            {
                throw new ApplicationException("Unknown or unsupported Coding scheme ("+id[0]+")");
            }

            // AFFILIATION

            // P = Pending, A = Assumed friend, F = Friend, N = Neutral,
            // S = Suspect, H = Hostile, J = Joker, K = Faker, O = Unknown
            char affiliation = id[1];
            // Any character not listed, including the padding '-', maps to "UNK".
            switch (affiliation)
            {
                case 'P': symbol.Affiliation = "PENDNG"; break;
                case 'A': symbol.Affiliation = "AFR"; break;
                case 'F': symbol.Affiliation = "FR"; break;
                case 'N': symbol.Affiliation = "NEUTRL"; break;
                case 'S': symbol.Affiliation = "SUSPCT"; break;
                case 'H': symbol.Affiliation = "HO"; break;
                case 'J': symbol.Affiliation = "JOKER"; break;
                case 'K': symbol.Affiliation = "FAKER"; break;
                default: symbol.Affiliation = "UNK"; break;
            }

            // A = Anticipated, P = Present
            char statusAntiPresent = id[3];
            // Only 'A' gives "ANTPLN"; every other character, including '-', gives "REAL".
            if (statusAntiPresent == 'A')
            {
                symbol.Status = "ANTPLN";
            }
            else
            {
                symbol.Status = "REAL";
            }

            // The as-cast also matches subclasses of Unit, so they receive the size, HQ and dummy
            // handling too.
            Unit unit = symbol as Unit;
            if (unit != null)
            {
                // SET UNIT SIZE
                char unitSize = id[11];
                // An unmatched character, such as the padding '-', leaves UnitSize at whatever the
                // new Unit already held.
                switch (unitSize)
                {
                    case 'A':
                        unit.UnitSize = "TEAM";
                        break;

                    case 'B':
                        unit.UnitSize = "SQUAD";
                        break;

                    case 'C':
                        unit.UnitSize = "SECT";
                        break;

                    case 'D':
                        unit.UnitSize = "PLT";
                        break;

                    case 'E':
                        unit.UnitSize = "COY";
                        break;

                    case 'F':
                        unit.UnitSize = "BN";
                        break;

                    case 'G':
                        unit.UnitSize = "RGT";
                        break;

                    case 'H':
                        unit.UnitSize = "BDE";
                        break;

                    case 'I':
                        unit.UnitSize = "DIV";
                        break;

                    case 'J':
                        unit.UnitSize = "CORPS";
                        break;

                    case 'K':
                        unit.UnitSize = "ARMY";
                        break;

                    case 'L':
                        unit.UnitSize = "AG";
                        break;

                    case 'M':
                        unit.UnitSize = "REGION";
                        break;
                }

                // if task force
                char formation = id[10];
                // This switch reads the UnitSize chosen from index 11 just above, so the order of
                // the two steps matters. For example, 'F' at index 11 with 'B' at index 10 gives
                // "BN", which becomes "BNG"; a size not listed here becomes "TSKEL".
                switch (formation)
                {
                    case 'B':
                    case 'D':
                    case 'E':
                    case 'G':
                        switch (unit.UnitSize)
                        {
                            case "COY":
                                unit.UnitSize = "COYG";
                                break;

                            case "BN":
                                unit.UnitSize = "BNG";
                                break;

                            case "RGT":
                                unit.UnitSize = "BATGRP";
                                break;

                            case "BDE":
                                unit.UnitSize = "BDEGRP";
                                break;
                            default:
                                unit.UnitSize = "TSKEL";
                                break;
                        }
                        break;
                }

                // IF HQ
                char hqStatus = id[10];
                // The same index-10 character is tested by three independent switches. 'D' sets
                // task force, HQ and dummy together; 'A' sets only HQ; 'F' sets only dummy.
                switch (hqStatus)
                {
                    case 'A':
                    case 'B':
                    case 'C':
                    case 'D':
                        unit.Hq = "YES";
                        break;
                }

                // psydo installation
                char pseudoStatus = id[10];
                switch (pseudoStatus)
                {
                    case 'C':
                    case 'D':
                    case 'F':
                    case 'G':
                        unit.Dummy = "YES";
                        break;
                }
            }

            Installation inst = symbol as Installation;
            if (inst != null)
            {
                // For installations the dummy flag comes from index 11 instead of index 10.
                if (id[11] == 'B')
                {
                    symbol.Dummy = "YES";
                }
            }

            Equipment equipment = symbol as Equipment;
            if (equipment != null)
            {
                // Index 11 selects the mobility value; a character not listed leaves Mobility
                // unchanged.
                switch (id[11])
                {
                    case 'O':
                        equipment.Mobility = "WHL";
                        break;
                    case 'P':
                        equipment.Mobility = "WHLCC";
                        break;
                    case 'Q':
                        equipment.Mobility = "TRC";
                        break;
                    case 'R':
                        equipment.Mobility = "SEMI";
                        break;
                    case 'S':
                        equipment.Mobility = "TWD";
                        break;
                    case 'T':
                        equipment.Mobility = "RAIL";
                        break;
                    case 'U':
                        equipment.Mobility = "SNOW";
                        break;
                    case 'V':
                        equipment.Mobility = "SNOWTW";
                        break;
                    case 'W':
                        equipment.Mobility = "ANIM";
                        break;
                    case 'X':
                        equipment.Mobility = "SEASUR";
                        break;
                    case 'Y':
                        equipment.Mobility = "AMPH";
                        break;
                }
            }

            // Code is the battle dimension followed by indices 4–9 with trailing '-' removed. For
            // example, "SFGPUCI--------" gives 'G' + "UCI---" trimmed, which is "GUCI". It is set
            // last, after the type-specific options.
            symbol.Code = "" + id[2] + (id.Substring(4, 6).TrimEnd(new Char[] { '-' }));

            return symbol;
        }

        #region [Surface]

        /// <summary>
        /// Gets the size of the symbol in pixels.
        /// </summary>
        protected float GetSize(float modificator)
        {
            // 70 is size of unit box from standard
            return modificator * 70.0F;
        }

        /// <summary>
        /// Invalidates current symbol, so it would be recreated at next GetPointOnSymbol or DrawOnPoint method call.
        /// Should be called after changing: code, emergency, backgroundColor, foreColor, zoomFactor, textFields.
        /// </summary>
        public void InvalidateSymbol()
        {
            // Only sets a flag; the costly rebuild is deferred to UpdateSymbolIfNeeded, so many
            // changes in a row cost a single rebuild.
            this.symbolNeedsUpdate = true;
        }

        protected void UpdateSymbolIfNeeded()
        {
            if (this.symbolNeedsUpdate)
            {
                // Clearing every layer first stops a glyph chosen for the previous code from
                // surviving when UpdateSymbol does not set that layer for the new one.
                this.backgroundSymbol = '\0';
                this.foreSymbol = '\0';
                this.frameSymbol = '\0';
                this.dummySymbol = '\0';
                this.sizeSymbol = '\0';
                this.sizeSymbol2 = '\0';
                this.mobilitySymbol = '\0';
                this.whiteSymbol = '\0';

                this.backgroundColor = Color.Empty;
                this.foreColor = Color.Empty;

                this.UpdateSymbol();

                // The flag is cleared only after UpdateSymbol returns, so if UpdateSymbol throws,
                // the rebuild is tried again on the next call.
                this.symbolNeedsUpdate = false;
            }
        }

        #endregion

        #endregion

        #region Symbol Methods

        /// <summary>
        /// Starts true so that the first draw or hit-test builds the glyphs.
        /// </summary>
        [NonSerialized]
        private bool symbolNeedsUpdate = true;

        /// <summary>
        /// Updates symbol data.
        /// </summary>
        protected virtual void UpdateSymbol()
        {
        }

        protected virtual string GetLeftText0()
        {
            return this["W"];
        }

        protected virtual string GetLeftText1()
        {
            // The two fields are joined with no separator between them.
            return this["X"] + this["Y"];
        }

        protected virtual string GetLeftText2()
        {
            return this["V"];
        }

        protected virtual string GetLeftText3()
        {
            return this["T"];
        }

        protected virtual string GetLeftText4()
        {
            return this["Z"];
        }

        protected virtual string GetRightText0()
        {
            // Field E followed by a marker chosen by field F; for example, E "2" with F "REIN"
            // gives "2(+)". Any other F value adds nothing.
            string res = this["E"];
            switch (this["F"])
            {
                case "DETD": res += "(-)"; break;
                case "RIDT": res += "(±)"; break;
                case "REIN": res += "(+)"; break;
            }
            return res;
        }

        protected virtual string GetRightText1()
        {
            return this["G"];
        }

        protected virtual string GetRightText2()
        {
            return this["H"];
        }

        protected virtual string GetRightText3()
        {
            return this["M"];
        }

        protected virtual string GetRightText4()
        {
            // Five fields joined with no separators; missing ones contribute empty strings.
            return this["J"] + this["K"] + this["L"] + this["N"] + this["P"];
        }

        protected virtual string GetUpperText()
        {
            return this["C"];
        }

        protected virtual string GetSpecialC2Text()
        {
            return this["AA"];
        }

        #region Sml xml Attributes Utilities
        protected bool ExistAttribute(XmlNode xmlNode, string attributeName)
        {
            if (xmlNode != null && xmlNode.Attributes[attributeName] != null)
            {
                return true;
            }
            return false;
        }
        protected int GetAttributeNumericValue(XmlNode xmlNode, string attributeName)
        {
            if (ExistAttribute(xmlNode, attributeName))
            {
                // The attribute is read as hexadecimal: "1A" gives 26. A missing attribute gives
                // 0, and text that is not hexadecimal throws FormatException.
                return Convert.ToInt32(xmlNode.Attributes[attributeName].Value, 16);
            }

            return 0;
        }

        protected string GetAttributeTextValue(XmlNode xmlNode, string attributeName)
        {
            if (ExistAttribute(xmlNode, attributeName))
            {
                return xmlNode.Attributes[attributeName].Value;
            }

            return "";
        }

        protected Color GetAttributeColorValue(XmlNode xmlNode, string attributeName)
        {
            if (ExistAttribute(xmlNode, attributeName))
            {
                // "FF" is prefixed as a fully opaque alpha channel: "FF0000" becomes "FFFF0000",
                // which Convert.ToInt32 turns into -65536, and FromArgb reads that as opaque red.
                // A missing attribute gives Color.Empty.
                return Color.FromArgb(Convert.ToInt32("FF" + xmlNode.Attributes[attributeName].Value, 16));
            }

            return Color.Empty;
        }
        #endregion

        #region [drawing - utilities]

        protected bool IsHqUnit
        {
            get
            {
                // True only for Unit instances whose field S is "YES" or whose code is exactly
                // "GUH".
                return (this is Unit && (this["S"] == "YES" || this.code == "GUH"));
            }
        }

        /// <summary>
        /// Draws the symbol in its location (code denotes its icon, and options denote things like size, affil, status)
        /// </summary>
        /// <param name="point">Location of anchor point (P).</param>
        /// <param name="graphics">Graphics surface to draw upon</param>
        public virtual void DrawOnPoint(PointF point, Graphics graphics)
        {
            DrawOnPoint(point, graphics, true);
        }

        /// <summary>
        /// Draws the symbol in its location (code denotes its icon, and options denote things like size, affil, status)
        /// </summary>
        /// <param name="point">Location of anchor point (P).</param>
        /// <param name="graphics">Graphics surface to draw upon</param>
        public virtual void DrawOnPoint(PointF point, Graphics graphics, bool doHqShift)
        {
            // Must run before any glyph field is read, or a stale or empty glyph set would be
            // drawn.
            UpdateSymbolIfNeeded();
            int size = this.Size;
            Font font = FontMilitary.Create(size);
            // With no frame glyph nothing is drawn, not even the text fields or the emergency
            // mark.
            if (frameSymbol == '\0') { return; }
            StringFormat format = FontMilitary.MilitaryStringFormat;
            // The frame's measured width is used only for the HQ shift below.
            int width = (int)(graphics.MeasureString(this.frameSymbol.ToString(), font, Int32.MaxValue, format).Width);
            if (doHqShift && IsHqUnit)
            {
                // Moves the anchor up by half the size and right by half the frame width, less
                // 2.5% of the size. For size 70 that is 35 up and width / 2 − 1.75 right; size / 2
                // and width / 2 are integer divisions.
                point.Y -= size / 2;
                point.X += width / 2 - 0.025f * size;
            }
            // Every glyph is drawn at the same point, so the order sets the layering: background
            // in its own colour, then the white layer, frame and fore glyphs, then mobility, dummy
            // and size marks, each painting over the last.
            using (SolidBrush backgroundBrush = new SolidBrush(this.backgroundColor))
                graphics.DrawString(this.backgroundSymbol.ToString(), font, backgroundBrush, point, format);

            if (whiteSymbol != '\0') { graphics.DrawString(this.whiteSymbol.ToString(), font, Brushes.White, point, format); }

            graphics.DrawString(this.frameSymbol.ToString(), font, Brushes.Black, point, format);

            graphics.DrawString(this.foreSymbol.ToString(), font, Brushes.Black, point, format);

            if (mobilitySymbol != '\0') { graphics.DrawString(this.mobilitySymbol.ToString(), font, Brushes.Black, point, format); }

            if (dummySymbol != '\0') { graphics.DrawString(this.dummySymbol.ToString(), font, Brushes.Black, point, format); }

            if (sizeSymbol != '\0') { graphics.DrawString(this.sizeSymbol.ToString(), font, Brushes.Black, point, format); }

            if (sizeSymbol2 != '\0') { graphics.DrawString(this.sizeSymbol2.ToString(), font, Brushes.Black, point, format); }

            // From here on, point.Y is half a symbol above the anchor and serves as the top
            // reference for the text rows.
            point.Y -= size / 2;
            font.Dispose();
            // The text height is size / 7.2 pixels; for size 70, that is about 9.72.
            font = new Font("Arial", (float)(size / 7.2), GraphicsUnit.Pixel);
            SolidBrush textBrush = new SolidBrush(this.foreColor);

            // Left text
            format.LineAlignment = StringAlignment.Near;
            format.Alignment = StringAlignment.Far;
            // The five left rows are right-aligned so that they end size / 3 pixels left of the
            // anchor (23 for size 70), at one to five text heights below the top reference.
            graphics.DrawString(this.GetLeftText0(), font, textBrush, point.X - size / 3, point.Y + font.Size, format);
            graphics.DrawString(this.GetLeftText1(), font, textBrush, point.X - size / 3, point.Y + 2 * font.Size, format);
            graphics.DrawString(this.GetLeftText2(), font, textBrush, point.X - size / 3, point.Y + 3 * font.Size, format);
            graphics.DrawString(this.GetLeftText3(), font, textBrush, point.X - size / 3, point.Y + 4 * font.Size, format);
            graphics.DrawString(this.GetLeftText4(), font, textBrush, point.X - size / 3, point.Y + 5 * font.Size, format);

            // Right text
            format.Alignment = StringAlignment.Near;
            // The right rows mirror the left ones, left-aligned from size / 3 pixels right of the
            // anchor.
            graphics.DrawString(this.GetRightText0(), font, textBrush, point.X + size / 3, point.Y + font.Size, format);
            graphics.DrawString(this.GetRightText1(), font, textBrush, point.X + size / 3, point.Y + 2 * font.Size, format);
            graphics.DrawString(this.GetRightText2(), font, textBrush, point.X + size / 3, point.Y + 3 * font.Size, format);
            graphics.DrawString(this.GetRightText3(), font, textBrush, point.X + size / 3, point.Y + 4 * font.Size, format);
            graphics.DrawString(this.GetRightText4(), font, textBrush, point.X + size / 3, point.Y + 5 * font.Size, format);

            // Upper text
            format.Alignment = StringAlignment.Center;
            // Centred horizontally, half a text height below the top reference.
            graphics.DrawString(this.GetUpperText(), font, textBrush, point.X, point.Y + font.Size / 2, format);

            // C2 special text
            format.LineAlignment = StringAlignment.Center;
            // Adding size / 2 back returns to the anchor's own height, so this text is centred on
            // the symbol's middle.
            graphics.DrawString(this.GetSpecialC2Text(), font, textBrush, point.X, point.Y + size / 2, format);
            font.Dispose();
            textBrush.Dispose();

            if (this.emergency)
            {
                // The "!" is drawn at 80% of the symbol size. A copy is widened by a black pen 5%
                // of the size thick and filled black, then the original is filled red on top,
                // leaving a black outline; for size 70 that is a 56-pixel mark with a 3.5-pixel
                // pen.
                GraphicsPath path = new GraphicsPath();
                path.AddString("!", FontFamily.GenericSerif, 1, (float)(size * 0.8), new PointF(point.X, point.Y + size / 2), format);
                GraphicsPath path2 = (GraphicsPath)path.Clone();
                using (Pen pen = new Pen(Color.Black, size * 0.05f))
                    path.Widen(pen);
                graphics.FillPath(Brushes.Black, path);
                graphics.FillPath(Brushes.Red, path2);
                path.Dispose();
                path2.Dispose();
            }
        }

        /// <summary>
        /// Returns the geometric region for hit-testing
        /// </summary>
        /// <param name="point">Location of anchor point (P).</param>
        /// <returns>Region to hit-test with</returns>
        public virtual Region GetRegionOnPoint(PointF point)
        {
            UpdateSymbolIfNeeded();
            // The result is the 10-pixel marker square joined with the outlines of the background
            // and frame glyphs; the caller receives a new Region.
            Region result = GetMarkRegion(point);

            StringFormat format = FontMilitary.MilitaryStringFormat;
            int size = this.Size;
            Font font = FontMilitary.Create(size);

            // For HQ units the glyphs are laid out with the anchor at their bottom-left edge,
            // moved left by 2.5% of the size; all other symbols are centred on the anchor.
            if (this.IsHqUnit)
            {
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Far;
                point.X -= 0.025f * size;
            }
            else
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
            }

            GraphicsPath path = new GraphicsPath();
            // The cast passes the font's style as the integer that GraphicsPath.AddString expects;
            // the em size is the font's own size.
            path.AddString(this.backgroundSymbol.ToString(), font.FontFamily, (int)font.Style, font.Size, point, format);
            result.Union(path);
            path.Dispose();

            path = new GraphicsPath();
            path.AddString(this.frameSymbol.ToString(), font.FontFamily, (int)font.Style, font.Size, point, format);
            result.Union(path);
            path.Dispose();
            font.Dispose();

            return result;
        }

        /// <summary>
        /// Copies symbol parameteres from one symbol to another (except Size and space character location)
        /// </summary>
        /// <param name="fromSymbol">symbol which parameters would be readed</param>
        /// <param name="toSymbol">symbol which parameters would be modified</param>
        public static void CopyParams(Symbol fromSymbol, Symbol toSymbol)
        {
            // sizeModificator is copied along with the code. Emergency, typeId and
            // ObjItemContextIndex stay as they are on the target.
            toSymbol.code = fromSymbol.code;
            toSymbol.sizeModificator = fromSymbol.sizeModificator;

            // The target's fields are replaced, so a field turned off in the source is off in the
            // target too.
            if (toSymbol.textFields != null)
                toSymbol.textFields.Clear();
            if (fromSymbol.textFields != null)
            {
                foreach (string key in fromSymbol.textFields.Keys)
                {
                    toSymbol[key] = fromSymbol[key];
                }
            }
            // Assigned directly, not through the virtual setters, so any overriding setter logic
            // is not run; the single InvalidateSymbol call rebuilds the target's glyphs on its
            // next use.
            toSymbol.affiliation = fromSymbol.affiliation;
            toSymbol.status = fromSymbol.status;
            toSymbol.InvalidateSymbol();
        }

        /// <summary>
        /// Copies the given symbol's parameters into this instance by way of CopyParams.
        /// </summary>
        public void SetParams(Symbol fromSymbol)
        {
            CopyParams(fromSymbol, this);
        }
        #endregion

        #endregion
    }
}

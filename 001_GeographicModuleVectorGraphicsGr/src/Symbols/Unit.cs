namespace GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols
{
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Xml;
  using GeographicModule.VectorGraphics.Tools;

  /// <summary>
  /// This class provides the ability to configure a unit's icon.
  /// </summary>
  [Serializable]
  public class Unit : Symbol
  {
    #region - Private constants -

    /// <summary>
    /// If operational status isn't set then this constant will use. At the
    /// beginning sets operational status into this constant symbol contents
    /// it. If operational status still equals this contant it willn't
    /// draw.
    /// </summary>
    private const string DefaultOperationalStatus = "NKN";

    /// <summary>
    /// If EquipmentOperationalStatus isn't set then this constant will be used.
    /// At the beginning EquipmentOperationalStatus sets into this constant
    /// symbol contenting it. If EquipmentOperationalStatus still equals this constant
    /// it will not draw.
    /// </summary>
    private const string DefaultEval = "NKN";

    #endregion

    #region - Protected constanst -

    /// <summary>
    /// Used in unit's serialize method (GetTextStream and FromTextStream).
    /// It separates color, id name and value in the unit's stream representation.
    /// </summary>
    protected const char streamTextSeparator = '\n';

    #endregion

    #region - Private fields -

    /// <summary>
    /// Unit id.
    /// </summary>
    private string unitId;

    private uint radiationDose;

    private string readinessDuration;

    /// <summary>
    /// Unit key. Uses for updating the DatabaseKey.
    /// </summary>
    private string unitKey
    {
      get
      {
        // Unique key for work with TELMERIO Database
        return code + UnitSize + affiliation + Hq + Designation + HigherFormation;
      }
    }

    #endregion

    #region - Public properties -

    /// <summary>
    /// Gets the value of the Unit object
    /// </summary>
    [Browsable(false)]
    public string UnitId
    {
      get
      {
        // The stored id counts only while the key fields still match those seen at load; changing
        // any of them hides the id, so it is no longer written out.
        if (this.unitKey == this.databaseKey && this.unitId != null)
          return this.unitId;
        else
          return String.Empty;
      }
    }

    /// <summary>
    /// Gets or sets symbol code
    /// </summary>
    [
    Editor(typeof(UnitCodeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    TypeConverter(typeof(SymbolCodeConverter)),
    SRCategory("MilitaryCategory"),
    SRDescription("Symbol.IconDesc"),
    SRProperty("Symbol.Icon")
    ]
    public override string Code
    {
      get { return base.Code; }
      set { base.Code = value; }
    }

    /// <summary>
    /// Gets or sets unit size
    /// </summary>
    [
    TypeConverter(typeof(UnitSizeTypeConverter)),
    SRCategory("MilitaryCategory"),
    SRDescription("Symbol.UnitSizeDesc"),
    SRProperty("Symbol.UnitSize")
    ]
    public string UnitSize
    {
      get
      {
        // An empty size field is shown as "NOS", and setting "NOS" stores an empty field, so both
        // forms round-trip to the same stored value.
        if (this["B"] == string.Empty)
          return "NOS";

        return this["B"];
      }
      set
      {
        if (value == "NOS")
          this["B"] = string.Empty;
        else
          this["B"] = value;
        // The size changes the drawn glyphs, so the symbol is rebuilt on every set.
        InvalidateSymbol();
      }
    }

    /// <summary>
    /// Gets or sets designation
    /// </summary>
    [SRCategory("MilitaryCategory"),
    SRDescription("Symbol.TDesc"),
    SRProperty("Symbol.T")]
    public override string Designation
    {
      get { return base.Designation; }
      set { base.Designation = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether unit is Headquarters
    /// </summary>
    [
    TypeConverter(typeof(HqTypeConverter)),
    SRCategory("MilitaryCategory"),
    SRDescription("Symbol.HqDesc"),
    SRProperty("Symbol.Hq")
    ]
    public virtual string Hq
    {
      get
      {
        // Any casing of "yes" reads back as "YES"; everything else, including an empty field,
        // reads as "NO".
        if (this["S"].ToUpper() == "YES")
          return "YES";
        else
          return "NO";
      }
      set
      {
        // A null value throws here because ToUpper is called on it.
        if (value.ToUpper() == "YES")
          this["S"] = "YES";
        else
        {
          this["S"] = "";
          // Clearing HQ also clears the C2 role, because the C2 role setter forces HQ back to
          // "YES" whenever a role is set.
          C2role = "";
        }
        InvalidateSymbol();
        UpdateActiveRegions();
      }
    }

    /// <summary>
    /// Gets or sets the unit's combat effenctiveness
    /// </summary>
    [SRCategory("MilitaryCategory"),
    SRDescription("Symbol.KDesc"),
    SRProperty("Symbol.K")]
    public string CombatEffectivenes
    {
      get
      {
        return this["K"];
      }
      set
      {
        this["K"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's signature
    /// </summary>
    [SRCategory("MilitaryCategory"),
    SRDescription("Unit.LDesc"),
    SRProperty("Unit.L")]
    public string Signature
    {
      get
      {
        return this["L"];
      }
      set
      {
        this["L"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's higher formation
    /// </summary>
    [SRCategory("MilitaryCategory"),
    SRDescription("Unit.MDesc"),
    SRProperty("Unit.M")]
    public string HigherFormation
    {
      get
      {
        return this["M"];
      }
      set
      {
        this["M"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's special C2 modifier
    /// </summary>
    [SRCategory("MilitaryCategory"),
    SRDescription("Unit.AADesc"),
    SRProperty("Unit.AA")]
    public string SpecialC2
    {
      get
      {
        return this["AA"];
      }
      set
      {
        this["AA"] = value;
      }
    }

    /// <summary>
    /// Gets or sets ane affiliation of the unit symbol
    /// </summary>
    [
    SRCategory("StatusCategory"),
    TypeConverter(typeof(UnitAffiliationConverter)),
    SRDescription("Symbol.EDesc"),
    SRProperty("Symbol.E")
    ]
    public override string Affiliation
    {
      get { return base.Affiliation; }
      set { base.Affiliation = value; }
    }

    /// <summary>
    /// Gets or sets the operational status
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.OperationalStatusDesc"),
    SRProperty("UnitS.OperationalStatus")]
    public string OperationalStatus
    {
      get
      {
        // An empty stored status is shown as "NKN", and setting "NKN" stores an empty field, so
        // the unknown status is never written as text.
        if (this["$OperationalStatus"] == "")
          return DefaultOperationalStatus;

        return this["$OperationalStatus"];
      }
      set
      {
        if (value == DefaultOperationalStatus)
          value = "";

        this["$OperationalStatus"] = value;
        // The qualifier is dropped if it does not fit the new status, so changing the status never
        // leaves an invalid pair behind.
        if (!IsOperationalStatusValid)
          OperationalStatusQualifier = "";
      }
    }

    /// <summary>
    /// Gets or sets the operational status qualifier
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.OperationalStatusQualifierDesc"),
    SRProperty("UnitS.OperationalStatusQualifier")]
    public string OperationalStatusQualifier
    {
      get
      {
        return this["$OperationalStatusQualifier"];
      }
      set
      {
        // The new value is applied first so the check can read it; on an invalid pair the old
        // value is put back before throwing, so the symbol stays unchanged.
        string oldVal = this["$OperationalStatusQualifier"];
        this["$OperationalStatusQualifier"] = value;

        if (!IsOperationalStatusValid)
        {
          this["$OperationalStatusQualifier"] = oldVal;
          throw new ArgumentException("Invalid combination of \"Operational status\" and \"Operational status qualifier\"");
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether operational status and
    /// operational status qualifier property are valid
    /// </summary>
    private bool IsOperationalStatusValid
    {
      get
      {
        // Allowed pairs: MOPS or TNOPS with HVYDAM; SOPS with LVR, LGTDAM, MODDAM or NKN; NOP with
        // DSTRYD, LST or NKN. Any status may also have an empty qualifier.
        switch (OperationalStatus)
        {
          case "MOPS":
          case "TNOPS":
            if (OperationalStatusQualifier == "HVYDAM")
              return true;
            break;

          case "SOPS":
            if (OperationalStatusQualifier == "LVR" ||
                OperationalStatusQualifier == "LGTDAM" ||
                OperationalStatusQualifier == "MODDAM" ||
                OperationalStatusQualifier == "NKN")
              return true;
            break;

          case "NOP":
            if (OperationalStatusQualifier == "DSTRYD" ||
                OperationalStatusQualifier == "LST" ||
                OperationalStatusQualifier == "NKN")
              return true;
            break;
        }
        // Every status not matched above, the default included, accepts only an empty qualifier.
        return OperationalStatusQualifier == "";
      }
    }

    /// <summary>
    /// Gets or sets the unit's availability
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.AvalibilityDesc"),
    SRProperty("UnitS.Avalibility")]
    public string Avalibility
    {
      get
      {
        return this["$Avalibility"];
      }
      set
      {
        this["$Avalibility"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's command and control role
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.C2roleDesc"),
    SRProperty("UnitS.C2role")]
    public string C2role
    {
      get
      {
        return this["$C2role"];
      }
      set
      {
        this["$C2role"] = value;
        // Setting a non-empty role turns HQ on. The HQ setter already rebuilds the symbol, so the
        // two calls after it repeat that work.
        if (value != null && value != "" && Hq != "YES")
        {
          Hq = "YES";
          InvalidateSymbol();
          UpdateActiveRegions();
        }
      }
    }

    /// <summary>
    /// Gets or sets the unit's commitment
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.CommitmentDesc"),
    SRProperty("UnitS.Commitment")]
    public string Commitment
    {
      get
      {
        return this["$Commitment"];
      }
      set
      {
        this["$Commitment"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's fire mode status
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.FireModeStatusDesc"),
    SRProperty("UnitS.FireModeStatus")]
    public string FireModeStatus
    {
      get
      {
        return this["$FireModeStatus"];
      }
      set
      {
        this["$FireModeStatus"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's dress modifier
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.CbrnDressDesc"),
    SRProperty("UnitS.CbrnDress")]
    public string CbrnDress
    {
      get
      {
        return this["$CbrnDress"];
      }
      set
      {
        this["$CbrnDress"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's radiation dose
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">Radiation dose value should be in a range from 0 to 999999</exception>
    [SRCategory("StatusCategory"),
    SRDescription("UnitS.RadiationDoseDesc"),
    SRProperty("UnitS.RadiationDose")]
    public uint RadiationDose
    {
      get
      {
        return radiationDose;
      }
      set
      {
        // The value is unsigned, so only the upper limit needs a check; 999999 is accepted and
        // 1000000 throws.
        if (value > 999999)
          throw new ArgumentOutOfRangeException("Maximal RadiationDose is 999999");
        radiationDose = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's readiness status
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.ReadinessDesc"),
    SRProperty("UnitS.Readiness")]
    public string Readiness
    {
      get
      {
        return this["$Readiness"];
      }
      set
      {
        this["$Readiness"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's readiness duration
    /// </summary>
    [SRCategory("StatusCategory"),
    SRDescription("UnitS.ReadinessDurationDesc"),
    SRProperty("UnitS.ReadinessDuration")]
    public string ReadinessDuration
    {
      get
      {
        return readinessDuration;
      }
      set
      {
        readinessDuration = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's reinforced or reduced modifier
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("Unit.FDesc"),
    SRProperty("Unit.F")]
    public string Reinforcement
    {
      get
      {
        if (this["F"] == "")
          return "NORM";

        return this["F"];
      }
      set
      {
        // Any casing of "norm" is stored as empty, and an empty field reads back as "NORM".
        if (value != null && value.ToUpper() == "NORM")
          this["F"] = "";
        else
          this["F"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's reserve status
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.ReserveDesc"),
    SRProperty("UnitS.Reserve")]
    public string Reserve
    {
      get
      {
        return this["$Reserve"];
      }
      set
      {
        this["$Reserve"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's training status
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.TrainingStatusDesc"),
    SRProperty("UnitS.TrainingStatus")]
    public string TrainingStatus
    {
      get
      {
        return this["$TrainingStatus"];
      }
      set
      {
        this["$TrainingStatus"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's usage
    /// </summary>
    [TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.UsageDesc"),
    SRProperty("UnitS.Usage")]
    public string Usage
    {
      get
      {
        return this["$Usage"];
      }
      set
      {
        this["$Usage"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's personal evaluation value
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.EvalPersonDesc"),
    SRProperty("UnitS.EvalPerson")]
    public string EvalPersonal
    {
      get
      {
        // The evaluation fields share the same rule: an empty value reads as "NKN" and setting
        // "NKN" clears the field.
        if (this["$evPersonal"] == "")
          return DefaultEval;

        return this["$evPersonal"];
      }
      set
      {
        if (value == DefaultEval)
          value = "";

        this["$evPersonal"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's equipment evaluation value
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.EvalEquipmentDesc"),
    SRProperty("UnitS.EvalEquipment")]
    public string EvalEquipment
    {
      get
      {
        if (this["$evEquipment"] == "")
          return DefaultEval;

        return this["$evEquipment"];
      }
      set
      {
        if (value == DefaultEval)
          value = "";

        this["$evEquipment"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's ammunition evaluation value
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.EvalAmmunitionDesc"),
    SRProperty("UnitS.EvalAmmunition")]
    public string EvalAmmunition
    {
      get
      {
        if (this["$evAmmunition"] == "")
          return DefaultEval;

        return this["$evAmmunition"];
      }
      set
      {
        if (value == DefaultEval)
          value = "";

        this["$evAmmunition"] = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit's fuel evaluation value
    /// </summary>
    [
    TypeConverter(typeof(XmlCodeConverter)),
    SRCategory("StatusCategory"),
    SRDescription("UnitS.EvalFuelDesc"),
    SRProperty("UnitS.EvalFuel")]
    public string EvalFuel
    {
      get
      {
        if (this["$evFuel"] == "")
          return DefaultEval;

        return this["$evFuel"];
      }
      set
      {
        if (value == DefaultEval)
          value = "";

        this["$evFuel"] = value;
      }
    }

    /// <summary>
    /// Returns color
    /// </summary>
    private static Color ColorFromEval(string eval)
    {
      // A null value throws here. An unknown code gives white, and NOP and TNOPS both give black.
      switch (eval.ToUpper())
      {
        case "OPR":   // normal wariant
          return Color.Green;
        case "SOPS":  // yellow marker
          return Color.Yellow;
        case "MOPS":  // red
          return Color.Red;
        case "NOP":   // inoperational
        case "TNOPS": // black
          return Color.Black;
      }
      return Color.White;
    }

    #endregion

    #region - Initialization -

    /// <summary>
    /// Database key that uses for the work with TELMERIO Database
    /// </summary>
    private string databaseKey = String.Empty;

    /// <summary>
    /// Constructs a new instance of the Unit class
    /// </summary>
    public Unit()
    {
      // The type id picks the "Unit" node of the symbol document that drives drawing and the code
      // trees.
      typeId = "Unit";
      code = "GU"; // Default value: system unit
    }

    #endregion

    /// <summary>
    /// Writes unit's content to xml file as a stream
    /// </summary>
    /// <param name="xmlTextWriter">xml Text Writer</param>
    public override void WriteXml(XmlWriter xmlTextWriter)
    {
      base.WriteXml(xmlTextWriter);

      // The unit element is written only while the stored id is still valid for the current key
      // fields.
      if (UnitId != string.Empty)
      {
        xmlTextWriter.WriteStartElement("unit");
        xmlTextWriter.WriteAttributeString("id", UnitId);
        xmlTextWriter.WriteEndElement();
      }
    }

    /// <summary>
    /// Reads (restore) symbol's parameters from xml node
    /// </summary>
    /// <param name="xn">XML node</param>
    protected override void ApplyXml(XmlNode xn)
    {
      base.ApplyXml(xn);

      XmlNode unitNode = xn.SelectSingleNode("unit");

      if (unitNode != null && unitNode.Attributes["id"] != null)
        this.unitId = unitNode.Attributes["id"].Value;

      // The key is taken after the base fields are read, so the id loaded with them counts until
      // one of those fields is edited.
      databaseKey = unitKey;
    }

    /// <summary>
    /// Updates symbol content by parsing config xml file.
    /// </summary>
    protected override void UpdateSymbol()
    {
      try
      {
        XmlNode unitNode = Doc.DocumentElement.SelectSingleNode("//type[@id='Unit']");
        int offset = GetAttributeNumericValue(unitNode, "offset");
        int maxOffset = GetAttributeNumericValue(unitNode, "max_offset");
        int backgroundCode = GetAttributeNumericValue(unitNode, "background_code");

        // get Color associated with affiliation
        XmlNode affNode = unitNode.SelectSingleNode("controls[@id='Affiliation']/control[@id='" + this.Affiliation + "']");

        Color affColor = GetAttributeColorValue(affNode, "color");
        Color fillColor = GetAttributeColorValue(affNode, "fill_color");

        int offset_Affil = GetAttributeNumericValue(affNode, "offset");
        int frameCode = GetAttributeNumericValue(affNode, "frame_code");
        // Field E is always overwritten from the document, so a value set by hand is replaced on
        // the next rebuild.
        this["E"] = GetAttributeTextValue(affNode, "field_E");
        int codeAffil = GetAttributeNumericValue(affNode, "code");
        string fieldEAffil = GetAttributeTextValue(affNode, "field_E");

        // get status associated numbers
        XmlNode statusNode = unitNode.SelectSingleNode("controls[@id='Status']/control[@id='" + this.Status + "']");
        int offset_TemporalStatus = GetAttributeNumericValue(statusNode, "frame_code");

        // get code for headquarters
        XmlNode hqNode = unitNode.SelectSingleNode("controls[@id='HQ']/control[@id='" + this.Hq + "']");
        int frameCodeHQ = GetAttributeNumericValue(hqNode, "frame_code");

        XmlNode dummyNode = unitNode.SelectSingleNode("controls[@id='Dummy']/control[@id='" + this.Dummy + "']");
        int code_Dummy = GetAttributeNumericValue(dummyNode, "code");

        XmlNode sizeNode = unitNode.SelectSingleNode("controls[@id='Size']/control[@id='" + this.UnitSize + "']");
        int code_ActiveSize = GetAttributeNumericValue(sizeNode, "code_B");
        int code_PassiveSize = GetAttributeNumericValue(sizeNode, "code_D");

        XmlNode itemNode = unitNode.SelectSingleNode("//item[@id='" + this.Code + "']");
        int code_Item = GetAttributeNumericValue(itemNode, "code");
        int wCode = GetAttributeNumericValue(itemNode, "wcode");

        // Each glyph is a character index: the type offset plus the affiliation offset plus a
        // per-part code. For example offset 100, affiliation offset 20 and frame code 3 give
        // character 123.
        backgroundSymbol = (char)(offset + offset_Affil + frameCode);
        backgroundColor = affColor;

        // The frame also adds the status and HQ frame codes to the background position.
        frameSymbol = (char)(offset + offset_Affil + frameCode + offset_TemporalStatus + frameCodeHQ);

        foreColor = Color.Black;

        // A non-zero affiliation code replaces the item glyph completely, and the white overlay is
        // then left unset.
        if (codeAffil != 0)
          foreSymbol = (char)(offset + offset_Affil + codeAffil);
        else
        {
          foreSymbol = (char)(offset + offset_Affil + code_Item);
          if (wCode != 0)
            whiteSymbol = (char)(offset + offset_Affil + wCode);
        }

        // A code of zero means "no glyph", so the dummy and size glyphs keep their earlier values
        // when a code is zero.
        if (code_Dummy != 0)
          dummySymbol = (char)(offset + offset_Affil + frameCode + code_Dummy);
        if (code_ActiveSize != 0)
          sizeSymbol = (char)(offset + offset_Affil + code_ActiveSize);
        if (code_PassiveSize != 0)
          sizeSymbol2 = (char)(offset + offset_Affil + frameCode + code_PassiveSize);
      }
      catch
      {
        // Any lookup or parse failure marks the frame with Char.MaxValue instead of throwing to
        // the caller.
        frameSymbol = Char.MaxValue;
      }
    }

    /// <summary>
    /// Gets unit string stream representation (using when drawing on the map)
    /// </summary>
    /// <returns>String representation of the unit</returns>
    public virtual string GetTextStream()
    {
      string textStream = "";

      // add code: get it by item name
      textStream += this.Code + streamTextSeparator;
      // The order code, id, affiliation, status, then key:value fields must match the indexes read
      // in FromTextStream.
      textStream += this.UnitId + streamTextSeparator;

      textStream += this.affiliation + streamTextSeparator;
      textStream += this.status + streamTextSeparator;

      // specific field values
      foreach (string key in this.textFields.Keys)
        textStream += key + ':' + this.textFields[key] + streamTextSeparator;

      return textStream;
    }

    /// <summary>
    /// Restores unit from a string representation
    /// </summary>
    /// <param name="textStream">Text stream with unit</param>
    /// <returns>Unit object</returns>
    public static Unit FromTextStream(string textStream)
    {
      // Null or empty input returns a default unit with the code "GU".
      Unit unit = new Unit();

      if (textStream != null && textStream != string.Empty)
      {
        string[] textItems;

        // Input with fewer than four lines throws IndexOutOfRangeException on the fixed indexes
        // below.
        textItems = textStream.Split(streamTextSeparator);

        unit.code = textItems[0];
        unit.unitId = textItems[1];

        unit.affiliation = textItems[2];
        unit.status = textItems[3];

        for (int i = 4; i < textItems.Length; i++)
        {
          int index = textItems[i].IndexOf(':');
          // Lines without a colon, or with the colon first, are skipped. Only the first colon
          // splits, so values may contain colons.
          if (index > 0)
          {
            string key = textItems[i].Remove(index);
            string text = textItems[i].Substring(index+1);

            unit[key] = text;
          }
        }

        // The id counts for the key fields read with it, as in ApplyXml.
        unit.databaseKey = unit.unitKey;

        // The fields are written straight to the backing members, so the glyphs are rebuilt only
        // once, after all of them are set.
        unit.InvalidateSymbol();
      }
      return unit;
    }
  }
}

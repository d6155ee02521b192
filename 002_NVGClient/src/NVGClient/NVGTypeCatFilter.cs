using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace NVGClient
{
    class NVGTypeCatFilter
    {
        /// <summary>
        /// List of app6a idetifier and cathegory.
        /// </summary>
        List<TApp6a> m_Data = new List<TApp6a>();

        //structure definition; read from settings 
        private struct TApp6a
        {
            public string name;
            public int cathegory;
        }


        /// <summary>
        /// Get cathegory of given app6a symbol. The first item whose name is contained in the identifier is used.
        /// </summary>
        /// <param name="app6a">app6a identifier</param>
        /// <returns>cathegory</returns>
        public int GetCathegory(string app6a)
        {
            // The first match in file order wins, so a short name placed before a longer one that
            // contains it will hide it.
            foreach (TApp6a item in m_Data)
                if (app6a.Contains(item.name))
                    return item.cathegory;
            
            //cannot find app6a type - default value is the first item, or 0 when no settings were read
            return m_Data.Count > 0 ? m_Data[0].cathegory : 0;
        } // end GetCathegory


        /// <summary>
        /// Read app6a.xml settings from disk
        /// </summary>
        /// <param name="filename">app6a.xml file</param>
        public void LoadSettings(string filename)
        {
            //load xml file
            XmlTextReader reader = new XmlTextReader(filename);
            // With no resolver, external entities and DTDs named in the file are not fetched.
            reader.XmlResolver = null;
            try
            {

                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (reader.Name == "app6a")
                            {
                                TApp6a item = new TApp6a();
                                // Attributes are read by position, not name: the first must hold
                                // the name and the second the category.
                                reader.MoveToNextAttribute();
                                item.name = reader.Value;	// #0 - app6a name

                                reader.MoveToNextAttribute();
                                // A non-numeric category throws, and the catch then ends loading,
                                // keeping only items read before it.
                                item.cathegory = Convert.ToInt32(reader.Value);	// #1 - cathegory
                                m_Data.Add(item);
                            } //end if reader.Name == "app6a"
                            break;

                    } // end switch
                } // end while
            } //end try
            catch
            {
                MessageBox.Show("Nemohu otevrit soubor s typy multipoint prvku.", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                reader.Close();
            }
        } // end of LoadSettings
    } // end of class NVGTypeCatFilter
}

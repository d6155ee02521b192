/*
 * Gives unit frame width and depth in meters from the size token in a modifier string, and reads a
 * unit's tactical value from a SQL Server database. getTacticalValue turns a category into a code,
 * finds the unit's id by name in one table, then reads the quantity stored for that code and id in
 * another. The static fields code, objekt_id and qty carry results between these steps and are
 * overwritten on every call. setSQLAddr must be called first, because each connection string is
 * built from that prefix.
 */
using System;
using System.Data.SqlClient;

class Cotis
{ // few units widths in meters

    private const int SQUAD_WIDTH = 100;
    private const int SQUAD_DEPTH = 100;

    private const int PLATOON_WIDTH = 400;
    private const int PLATOON_DEPTH = 200;

    private const int COMPANY_WIDTH = 1000;
    private const int COMPANY_DEPTH = 500;

    private const int BATALION_WIDTH = 3000;
    private const int BATALION_DEPTH = 1000;

    private const int BRIGADE_WIDTH = 9000;
    private const int BRIGADE_DEPTH = 2000;

	
    // categories of unit values
    public const string ammunition = "ammunition";
    public const string person = "person";
    public const string equipment = "equipment";
    public const string fuel = "fuel";
    /// <summary>
    /// These fields are static, so they keep the values of the most recent getTacticalValue call.
    /// </summary>
    static private String objekt_id;
    static private String code;
    static private String qty;
    /// <summary>
    /// Connection string prefix; "database=LTDB; ..." is appended directly, so the prefix must end
    /// with a semicolon.
    /// </summary>
    static private String m_SQLAddr;

    public static void setSQLAddr(String addr)
    {
        m_SQLAddr = addr;
    }

    //////Returns unit width according to modifier B
    public static int getUnitWidth(String modB)
    {
        // The tests run in order and the first match wins, so a modifier containing both "PLT" and
        // "BN" gives 400. Matching is case-sensitive, and a null modB throws.
        if (modB.Contains("SECT"))
            return SQUAD_WIDTH;
      else  if (modB.Contains("PLT"))
            return PLATOON_WIDTH;
       else  if (modB.Contains("COY"))
            return COMPANY_WIDTH;
      else  if (modB.Contains("BN"))
            return BATALION_WIDTH;
      else  if (modB.Contains("BDE"))
            return BRIGADE_WIDTH;
        // Returns 0 when no known size token is found.
        return 0;
    } // end getUnitWidth

    /// <summary>
    /// Returns unit depth according to modifier B
    /// </summary>
    /// <param name="modB"></param>
    /// <returns></returns>
    public static int getUnitDepth(String modB)
    {
        // The order matches getUnitWidth, so width and depth stay paired; for example, "COY" gives
        // 1000 by 500.
        if (modB.Contains("SECT"))
            return SQUAD_DEPTH;
        else if (modB.Contains("PLT"))
            return PLATOON_DEPTH;
        else if (modB.Contains("COY"))
            return COMPANY_DEPTH;
        else if (modB.Contains("BN"))
            return BATALION_DEPTH;
        else if (modB.Contains("BDE"))
            return BRIGADE_DEPTH;
        return 0;
    }//end getUnitDepth

	/// <summary>
    /// returns tactical value of unit
    /// </summary>
    /// <param name="name"></param>
    /// <param name="cat_code"></param>
    /// <returns></returns>
    public static string getTacticalValue(String name, String cat_code)
    {
        // A category outside the four known values becomes "+ERROR", and that code is still
        // queried.
        if (cat_code == person)
            code = "+EVPER";
        else
        {
            if (cat_code == equipment)
                code = "+EVEQU";
            else
            {
                if (cat_code == ammunition)
                    code = "+EVAMU";
                else
                {
                    if (cat_code == fuel)
                        code = "+EVFUE";
                    else code = "+ERROR";
                }
            }
        }
        // Each call opens its own connection, with a five-second connect timeout.
        SqlConnection m_db_connection = new SqlConnection(m_SQLAddr + "database=LTDB; connection timeout=5");			// connections
        try
        {
            // A failed Open is only logged. Both queries then throw and are caught, so the method
            // returns "5".
            m_db_connection.Open();
        }
        catch (Exception connectionError)
        {
            System.Console.WriteLine("//////////////////////////////////\nNeni pristup k DB OTIS");
            System.Console.WriteLine(connectionError.ToString());
        }

        try
        {
            SqlDataReader reader = null;
        
            SqlCommand command1 = new SqlCommand("select * from jednotky where oznaceni= @name", m_db_connection);
            // A null name is sent as DBNull.Value, because AddWithValue does not accept a null
            // object.
            command1.Parameters.AddWithValue("@name", (object)name ?? DBNull.Value);
            reader = command1.ExecuteReader();
            
            objekt_id = null;
              while (reader.Read())               
                {                    
                    // If several rows match, the id from the last row read is kept.
                    objekt_id = reader["jednotka_id"].ToString();
                        
                }    
            if (objekt_id == null)
            {
                System.Console.WriteLine("/////////////////////////////////\nNeexistuje objekt se jmenem" + name);
                // "0" marks a unit that was not found, and it suppresses the missing-parameter
                // message later.
                objekt_id = "0";// default value 
            }
            reader.Close();


        }
        catch (Exception sqlError)
        {
            System.Console.WriteLine(sqlError.ToString());
        }



        try
        {
            SqlDataReader reader = null;
            SqlCommand command = new SqlCommand("select * from szv_hodnoceni where cat_code = @code and obj_item_id = @objekt_id", m_db_connection);
            command.Parameters.AddWithValue("@code", (object)code ?? DBNull.Value);
            command.Parameters.AddWithValue("@objekt_id", (object)objekt_id ?? DBNull.Value);
            reader = command.ExecuteReader(); 
          
               qty=null ;      
                while (reader.Read())               
                {                    
                    // If several rows match, the last qty read wins.
                    qty = reader["qty"].ToString();
                        
                }  

                if (qty == null)
                {
                    // Falls back to "5" when no row holds a value for this code and id.
                    qty = "5";// default value 
                    if (objekt_id != "0") System.Console.WriteLine("//////////////////////////////\nNeexistuje nastaveny parametr pro objekt "+ objekt_id + " a kategorii"+ code);
                }
            
            reader.Close();


        }
        catch (Exception sqlError)
        {
            System.Console.WriteLine(sqlError.ToString());
            // Any query error also yields "5", so the caller never gets null from this step.
            qty = "5";// default value                  
        }
        try
        {
        // Close has its own try, so a failure there cannot change the qty already chosen.
        m_db_connection.Close();
        }
        catch (Exception sqlError)
        {
            System.Console.WriteLine(sqlError.ToString());
        }   
              // The value is returned as the raw string from the column and is not parsed.
              return qty;        
    } // end of getTacticalValue


    



}

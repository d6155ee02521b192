/*
 * Acts as a bridge between an NVG web service and a 3D view that listens on TCP. Layer names come
 * from the service's capabilities and are chosen in the UI. Each chosen layer's items are then
 * fetched and streamed to the 3D view, one item at a time. The 3D view sends one byte back after
 * each item before the next is sent. Every command opens its own socket on port 6666, sends fields
 * as zero-terminated strings and closes the socket. m_NvgDataItems records one entry per item
 * sent, in the same order as listBoxNvgItems, so that a selected row can be mapped back to its
 * coordinates.
 */
namespace NVGClient {
    using System;
    using System.IO;
    using System.Text;
    using System.Drawing;
    using System.Net;
    using System.Net.Sockets;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using System.Globalization;

    using System.Collections.Generic;

    using System.Data;
    //---------------------------------------------------------
    public partial class Form1 : Form {

     /// <summary>
     /// Created in LoadNVGService when the form's Load event fires; the handlers that call the
     /// service rely on it being set first.
     /// </summary>
     private NvgServiceClient    nvgServiceClient;     
     /// <summary>
     /// Recreated on each "Send to 3D" click and used by SendLayer to report progress for every
     /// item.
     /// </summary>
     private ProgressDlg         m_ProgressDlg;

     //NVG items list
     public List<CNvgDataItem> m_NvgDataItems = new List<CNvgDataItem>();

     //multi categorization
     NVGTypeCatFilter m_NVGTypeCatFilter;

     //Configuration file variables
     public string m_CfgNVGServiceAddr;
     /// <summary>
     /// Must be a literal IP address, because ConnectTo3D passes it to IPAddress.Parse.
     /// </summary>
     public string m_Cfg3DAddr;
     /// <summary>
     /// Passed to Cotis.setSQLAddr before each unit's values are looked up in SendUnit.
     /// </summary>
     public string m_CfgSQLAddr;

     //----------------------------------
     public Form1() {

        // Runs before InitializeComponent, which attaches LoadNVGService to Load; the service
        // address has to be known by the time Load fires.
        ReadConfigurationFile();

        InitializeComponent();

        // GetCathegory on this object picks the sending routine for each multipoint symbol in
        // SendLayer.
        m_NVGTypeCatFilter = new NVGTypeCatFilter();
        // The settings file is relative to the current working directory.
        m_NVGTypeCatFilter.LoadSettings("nvgmultitypes.xml");
        
     }
   
    //----------------------------------
    private void button1_Click(object sender, System.EventArgs e) {
       // Reloads the layer names into listBox1 from the service's capabilities.
       RefreshNVG();
    }
    //----------------------------------

    // Read config file, function loads information about system configuration
    //----------------------------------
    private void ReadConfigurationFile() {

       //Read Configuration file
       StreamReader myFile = File.Exists("nvgconfig.cfg") ? new System.IO.StreamReader("nvgconfig.cfg") : null;         
       // If the file is missing, a message is shown and the three address fields stay null; the
       // form still opens.
       if(myFile == null ) {
          MessageBox.Show("Can not read nvgconfig.cfg.","Error",MessageBoxButtons.OK);
          return;
       }         

       m_CfgNVGServiceAddr = myFile.ReadLine();
       m_Cfg3DAddr = myFile.ReadLine();
       m_CfgSQLAddr = myFile.ReadLine();

       // Any further lines in the file are ignored.
       myFile.Close();
    }

   //----------------------------------
   //communication functions
   private void LoadNVGService(object sender, System.EventArgs e) {
     //setup binding
     System.ServiceModel.WSHttpBinding binding = new System.ServiceModel.WSHttpBinding() { CloseTimeout = System.TimeSpan.Parse("00:01:00"), OpenTimeout = System.TimeSpan.Parse("00:01:00"), ReceiveTimeout = System.TimeSpan.Parse("00:10:00"), SendTimeout = System.TimeSpan.Parse("00:01:00"), Name = "WSHttpBinding_INvgService", BypassProxyOnLocal = false, TransactionFlow = false, HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard, MaxBufferPoolSize = 524288, MaxReceivedMessageSize = 2147483647, MessageEncoding = System.ServiceModel.WSMessageEncoding.Text, TextEncoding = System.Text.Encoding.UTF8, UseDefaultWebProxy = true, AllowCookies = false, ReaderQuotas = new System.Xml.XmlDictionaryReaderQuotas() { MaxDepth = 32, MaxStringContentLength = 8192, MaxArrayLength = 16384, MaxBytesPerRead = 16384, MaxNameTableCharCount = 16384 } };
     // Security is switched off at both the transport and the message level, so the plain-HTTP
     // endpoint below is used without credentials.
     binding.Security.Mode = System.ServiceModel.SecurityMode.None;
     binding.Security.Message.ClientCredentialType = System.ServiceModel.MessageCredentialType.None;
     binding.Security.Message.NegotiateServiceCredential = false;

     
     System.ServiceModel.EndpointAddress endpointAddress = new System.ServiceModel.EndpointAddress("http://" + m_CfgNVGServiceAddr + ":8080/NvgService/wsc");

     // Only the client is built here; no request is sent until RefreshNVG or SendLayer runs.
     this.nvgServiceClient = new NvgServiceClient(binding, endpointAddress);      
   }
   //----------------------------------
   // receive capability structure from  com service
   private void RefreshNVG() {

     // This is a synchronous service call on the UI thread, so the form stays unresponsive until
     // the reply arrives.
     NvgCapabilitiesType TheCapabilities = nvgServiceClient.GetCapabilities();
     // Items can be of several capability kinds; only SelectType entries carry layer ids.
     CapabilityItemType[] CapabilityItems = TheCapabilities.Items;

     // The list is cleared first, so a refresh replaces the names rather than appending to them.
     listBox1.Items.Clear();
     List<string> layers = new List<string>();

     // Every id from every SelectType is added in the order received, and duplicates are not
     // filtered out.
     foreach (object Item in CapabilityItems) {
        SelectType sType = Item as SelectType;
        if(sType != null) {
           SelectValueType[] val = sType.values;
           foreach (SelectValueType layer in val) {
              layers.Add(layer.id);
              listBox1.Items.Add(layer.id);
           }
        }
     }

   }
   //----------------------------------
   private void moveTo3D_Click(object sender, System.EventArgs e) {
    // The list allows multiple selection, so several layers can be moved in one click, and a layer
    // moved twice appears twice.
    foreach(object item in listBox1.SelectedItems) {
      int index = layers3d_lb.Items.Add(item);
      // Checking the item raises the ItemCheck event, so each moved layer also sends a "showlayer"
      // command to the 3D view.
      layers3d_lb.SetItemChecked(index,true);
    }
   }
   //----------------------------------
   private void removeFrom3D_Click(object sender, System.EventArgs e) {
      // Only the list entry is removed; nothing is sent to the 3D view.
      layers3d_lb.Items.Remove(layers3d_lb.SelectedItem);
   }
   //----------------------------------
   private void sendTo3D_Click(object sender, System.EventArgs e) {

    // A new dialog is created on every click and shown without blocking, so progress updates can
    // be drawn between layers.
    this.m_ProgressDlg = new ProgressDlg();

    m_ProgressDlg.Show();

    //fill filter structure
    SelectResponseType filterSelect = new SelectResponseType();
    // This single filter object is reused for every layer: its one selected slot is overwritten
    // before each synchronous GetNvg call.
    filterSelect.refid = "files";
    filterSelect.selected = new string[1];

    NvgFilterType nvgFilter = new NvgFilterType();
    nvgFilter.Items = new object[1];

    
     // A separate short connection clears the 3D view with "deletelayers" before any layer is
     // sent; if that connection fails, the whole send is abandoned.
     System.Net.Sockets.Socket sending_socket = ConnectTo3D();
     if(!sending_socket.Connected) { CloseConnection(sending_socket); m_ProgressDlg.Close(); return; }
     SendString(sending_socket,"deletelayers");
     CloseConnection(sending_socket);
     // Cleared together with the 3D scene, so the item list rebuilt below matches only what this
     // run sends.
     m_NvgDataItems.Clear();
     

    // The bar's value runs from 0 to Count - 1, so the maximum is Count - 1; with 3 layers the
    // values shown are 0, 1 and 2.
    m_ProgressDlg.SetProgressLayersBarMax(layers3d_lb.Items.Count - 1);
    
    for(int i = 0; i < layers3d_lb.Items.Count; i++) {
      m_ProgressDlg.SetProgressLayersBarValue(i);
      filterSelect.selected[0] = layers3d_lb.Items[i].ToString();
      nvgFilter.Items[0] = filterSelect;
      m_ProgressDlg.SetProgressText("Sending layer : " + layers3d_lb.Items[i].ToString() + " ...");
      // Update forces a repaint, because the loop runs on the UI thread and the dialog would not
      // otherwise redraw until the loop ends.
      m_ProgressDlg.Update();
      // The list entry's text serves both as the service filter value and as the layer name sent
      // to the 3D view.
      SendLayer(nvgFilter,layers3d_lb.Items[i].ToString());
    }

    
    // Runs once after all layers, so the list indices line up with m_NvgDataItems.
    FillNvgItemsListbox();
    
    
   }
 //----------------------------------
   private void SendLayer(NvgFilterType nvgFilter,string name) {  

    // If the layer has no items, the method returns before any connection is opened, and no
    // "newlayer" is sent for that layer.
    nvgType ReceivedNVG = nvgServiceClient.GetNvg(nvgFilter);

    if(ReceivedNVG.Items == null) return;
    
    
    // GetLength(0) on the one-dimensional item array is its item count.
    m_ProgressDlg.SetProgressBarMax(ReceivedNVG.Items.GetLength(0));
    int progress = 0;
    
    // One connection carries the whole layer: a header, one block per item, then "end".
    System.Net.Sockets.Socket sending_socket = ConnectTo3D();
    
    
    
    
    // The header is four strings: the "newlayer" command, the layer name, the line width and the
    // label size from the form's two spinners.
    SendString(sending_socket, "newlayer");
    SendString(sending_socket, name);
    SendString(sending_socket, numericUpDownLinesWidth.Value.ToString());
    SendString(sending_socket, numericUpDownLabelSize.Value.ToString());

    
    // Items are matched by comparing full type names to plain strings, so a branch matches only
    // when the generated type's full name is exactly that string. The same name is then sent as
    // the item's tag.
    foreach (object obj in ReceivedNVG.Items) {
            m_ProgressDlg.SetProgressBarValue(progress); m_ProgressDlg.Update();


            // Arrows without a symbol are skipped, and continue also skips the progress increment
            // at the bottom of the loop.
            if(obj.GetType().ToString() == "arrowType") { //----------------------ARROW
               if(((arrowType)obj).symbol == null) {
                  m_ProgressDlg.AddProgressComment(obj.GetType().ToString() + " no app6a code - ignored");
                  continue;
               } else {
                   m_ProgressDlg.AddProgressComment(obj.GetType().ToString() + " " + ((arrowType)obj).symbol.ToString());  

               // An arrow block is: tag, symbol, label, width, then the start and end positions,
               // each sent as two fields.
               SendString(sending_socket, obj.GetType().ToString());
               SendString(sending_socket, ((arrowType)obj).symbol);
               SendString(sending_socket, ((arrowType)obj).label);
               SendString(sending_socket, ((arrowType)obj).width.ToString());
               SendPosition(sending_socket, ((arrowType)obj).points[0]);
               SendPosition(sending_socket, ((arrowType)obj).points[1]);
               
               // The item is recorded before the acknowledgement is read, using its first point as
               // its position.
               AddNvgDataItem(name,((arrowType)obj).label,((arrowType)obj).points[0]);
               
               ReceiveChar(sending_socket);
               }
            } 

            // Multipoints are sent according to their point count (2, 3 or 4). Other counts send
            // nothing, but the item is still recorded at its first point below.
            if(obj.GetType().ToString() == "multipointType") { //----------------------MULTIPOINT

              if(((multipointType)obj).symbol == null) {
                  m_ProgressDlg.AddProgressComment(obj.GetType().ToString() + "no app6a code - ignored");
                  continue;
               }

              // With two points, only category 6 symbols are sent as a two-point multipoint; every
              // other category is sent as an arrow.
              if(((multipointType)obj).points.GetLength(0) == 2) { //2 POINTS
              m_ProgressDlg.AddProgressComment(obj.GetType().ToString() + " 2 points " + ((multipointType)obj).symbol.ToString());
               if(m_NVGTypeCatFilter.GetCathegory(((multipointType)obj).symbol) == 6)
                  SendMultipoint2Points(obj,sending_socket);
               else
                   SendMultipoint2AsArrow(obj,sending_socket);
              }

              // With three points, the category picks one of six routines. These differ in the tag
              // they send and in the order of the points. Any other category sends nothing.
              if(((multipointType)obj).points.GetLength(0) == 3) { //3 POINTS
                 m_ProgressDlg.AddProgressComment(obj.GetType().ToString() + m_NVGTypeCatFilter.GetCathegory(((multipointType)obj).symbol).ToString() + " " + ((multipointType)obj).symbol.ToString());
                 if(m_NVGTypeCatFilter.GetCathegory(((multipointType)obj).symbol) == 1)
                   SendMultipointCat1(obj,sending_socket);

                 if(m_NVGTypeCatFilter.GetCathegory(((multipointType)obj).symbol) == 2)
                   SendMultipointCat2(obj,sending_socket);

                 if(m_NVGTypeCatFilter.GetCathegory(((multipointType)obj).symbol) == 3)
                   SendMultipointCat3(obj,sending_socket);

                 if(m_NVGTypeCatFilter.GetCathegory(((multipointType)obj).symbol) == 4)
                   SendMultipointCat4(obj,sending_socket);

                 if(m_NVGTypeCatFilter.GetCathegory(((multipointType)obj).symbol) == 5)
                   SendMultipointCat5(obj,sending_socket);
                 
                 if(m_NVGTypeCatFilter.GetCathegory(((multipointType)obj).symbol) == 6)
                   SendMultipointCat6(obj,sending_socket);

               
              }

              // Four-point multipoints are sent the same way whatever their category.
              if(((multipointType)obj).points.GetLength(0) == 4) { //4 POINTS 
              m_ProgressDlg.AddProgressComment(obj.GetType().ToString() + " 4 points " + ((multipointType)obj).symbol.ToString());
              SendMultipoint4Points(obj,sending_socket);
              }

              // Reached for every multipoint that has a symbol, whether or not a routine above
              // sent it.
              AddNvgDataItem(name,((multipointType)obj).label,((multipointType)obj).points[0]);
              
            }

            

            // A missing symbol is replaced with "app6a:default" on the received object itself, so
            // the progress text and the 3D view both get a value.
            if(obj.GetType().ToString() == "polylineType") { //---------------------POLYLINE
               if(((polylineType)obj).symbol == null) {
                 ((polylineType)obj).symbol = "app6a:default";
               }
               
                m_ProgressDlg.AddProgressComment(obj.GetType().ToString() + " " + ((polylineType)obj).symbol.ToString());
                SendPolyline(obj,sending_socket);

                // The list label joins the label and the whole modifiers string with a space.
                AddNvgDataItem(name, ((polylineType)obj).label + " " + ((polylineType)obj).modifiers, ((polylineType)obj).points[0]);
            } 
           
            // Polygons get the same default symbol as polylines. The sent block adds a closing
            // point, handled in SendPolygon.
            if(obj.GetType().ToString() == "polygonType") { //----------------------POLYGON

               if(((polygonType)obj).symbol == null) {
                  ((polygonType)obj).symbol = "app6a:default";
               }
               
               m_ProgressDlg.AddProgressComment(obj.GetType().ToString() + " " + ((polygonType)obj).symbol.ToString());
               SendPolygon(obj,sending_socket);

               AddNvgDataItem(name, ((polygonType)obj).label + " " + ((polygonType)obj).modifiers, ((polygonType)obj).points[0]);
            } 


            // A point becomes a unit when its modifiers contain "B="; otherwise it is sent as a
            // plain point, which includes the case of null modifiers.
            if(obj.GetType().ToString() == "pointType") { //--------------------POINT / GROUP / UNIT
               if(((pointType)obj).symbol == null) {
                  ((pointType)obj).symbol = "app6a:default";
               }
               if(((pointType)obj).modifiers == null) {
                  m_ProgressDlg.AddProgressComment(obj.GetType().ToString() + " " + ((pointType)obj).symbol.ToString());
                  SendPoint(sending_socket,obj);   
               } else {
                  if(((pointType)obj).modifiers.Contains("B=") == false) {
                     m_ProgressDlg.AddProgressComment(obj.GetType().ToString() + " " + ((pointType)obj).symbol.ToString());
                     SendPoint(sending_socket,obj);
                  } else {
                     m_ProgressDlg.AddProgressComment(obj.GetType().ToString() + " " + ((pointType)obj).symbol.ToString() + " Unit");
                     SendUnit(sending_socket,obj);
                  }
               
               }

               // Points carry numeric x and y, which are formatted with the invariant culture so
               // the decimal separator is always '.' and cannot be confused with the ',' used
               // between coordinates.
               AddNvgDataItem(name,((pointType)obj).label,((pointType)obj).x.ToString(System.Globalization.CultureInfo.InvariantCulture),((pointType)obj).y.ToString(System.Globalization.CultureInfo.InvariantCulture));
            } 
            
            
            // Counts only items that reach the end of the loop body.
            progress++;
        }

        
        // Sets the bar to the final count so it shows complete after the last item.
        m_ProgressDlg.SetProgressBarValue(progress); 
        m_ProgressDlg.Update();

        // "end" tells the 3D view that the layer is finished; closing the socket follows, so this
        // must be the last string sent.
        this.SendString(sending_socket, "end");

        this.CloseConnection(sending_socket);

   }

   //----------------------------------
   private void SendUnit(System.Net.Sockets.Socket sending_socket,object obj) {

     //Split modifiers
     string modifiers = ((pointType)obj).modifiers;
     // Modifiers are ';'-separated key=value entries, and empty entries are dropped. Example:
     // "B=12;T=abc" gives the entries "B=12" and "T=abc".
     string[] mSplit = modifiers.Split( new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries );

     // Both default to empty strings when their key is absent. If a key appears more than once,
     // the last one wins.
     string B = "";
     string T = "";
     for(int i = 0; i < mSplit.GetLength(0); i++) {
        // Substring(2) drops the key letter and the '=' sign, so "B=12" yields "12".
        if(mSplit[i][0] == 'B') B = mSplit[i].Substring(2);
        if(mSplit[i][0] == 'T') T = mSplit[i].Substring(2);
     }




     //generate bitmap
     string Type_Code = ((pointType)obj).symbol.ToString().Remove(0,6);      
     // Example: a symbol "app6a:SFGP" loses its first six characters, "app6a:", and becomes
     // "SFGP"; the bitmap is drawn for that code and saved under the bitmaps directory.
     string BitmapPath = GenerateSymbol(Type_Code); 
     
     
     //Read data from SQL database
     Cotis.setSQLAddr(m_CfgSQLAddr);
     // A unit block is: tag, symbol, label, width, depth, the four tactical values, x, y, the
     // bitmap path and then the bitmap bytes. The receiver reads the fields in this order.
     this.SendString(sending_socket, "unitType");
     this.SendString(sending_socket, ((pointType)obj).symbol);
     this.SendString(sending_socket, ((pointType)obj).label);
     this.SendString(sending_socket, Cotis.getUnitWidth(B).ToString());
     this.SendString(sending_socket, Cotis.getUnitDepth(B).ToString());
     this.SendString(sending_socket, Cotis.getTacticalValue(T,"ammunition"));
     this.SendString(sending_socket, Cotis.getTacticalValue(T,"equipment"));
     this.SendString(sending_socket, Cotis.getTacticalValue(T,"fuel"));
     this.SendString(sending_socket, Cotis.getTacticalValue(T,"person"));
     //position
     this.SendString(sending_socket, ((pointType)obj).x.ToString(System.Globalization.CultureInfo.InvariantCulture));
     this.SendString(sending_socket, ((pointType)obj).y.ToString(System.Globalization.CultureInfo.InvariantCulture));
         
     // The path is sent first so the receiver knows the file name; SendFile then streams the
     // contents as length-prefixed chunks.
     this.SendString(sending_socket, BitmapPath);   
     this.SendFile(sending_socket,BitmapPath);

     // Blocks until the 3D view acknowledges the unit, which keeps the next item from being sent
     // before this one is processed.
     this.ReceiveChar(sending_socket);
   }
   //----------------------------------
   private void SendPoint(System.Net.Sockets.Socket sending_socket,object obj) {
         // A point block is: tag, symbol, label, x, y. Unlike SendPosition, the coordinates are
         // sent as separate formatted numbers.
         this.SendString(sending_socket,obj.GetType().ToString());   

         this.SendString(sending_socket, ((pointType)obj).symbol);
              
         this.SendString(sending_socket, ((pointType)obj).label);
         this.SendString(sending_socket, ((pointType)obj).x.ToString(System.Globalization.CultureInfo.InvariantCulture));
         this.SendString(sending_socket, ((pointType)obj).y.ToString(System.Globalization.CultureInfo.InvariantCulture));

         this.ReceiveChar(sending_socket);
   }
   //----------------------------------
   private void SendPolygon(object obj,System.Net.Sockets.Socket sending_socket) {
        this.SendString(sending_socket,obj.GetType().ToString());   

        this.SendString(sending_socket, ((polygonType)obj).symbol);
              
        this.SendString(sending_socket, ((polygonType)obj).label);

        // "-" stands in for missing modifiers, so the receiver always reads the same number of
        // fields.
        if(((polygonType)obj).modifiers != null)
         this.SendString(sending_socket, ((polygonType)obj).modifiers.ToString());
        else 
         this.SendString(sending_socket, "-");
        

        // The count includes one repeated point. Example: a 4-point polygon sends "5", then points
        // 0, 1, 2, 3 and 0 again.
        this.SendString(sending_socket,(((polygonType)obj).points.GetLength(0) + 1 /*close polygon */).ToString());
        
        foreach(string point in ((polygonType)obj).points) {
            SendPosition(sending_socket, point);
        }
        //close polygon
        SendPosition(sending_socket,((polygonType)obj).points[0]);
        
        this.ReceiveChar(sending_socket);
   }
   //----------------------------------
   private void SendPolyline(object obj,System.Net.Sockets.Socket sending_socket) {
        this.SendString(sending_socket,obj.GetType().ToString()); 

        this.SendString(sending_socket, ((polylineType)obj).symbol);
              
        this.SendString(sending_socket, ((polylineType)obj).label);

        if(((polylineType)obj).modifiers != null) {
         // Only the first modifier entry is sent. Example: "X=1;Y=2" sends "X=1". A ';' at
         // position 0 fails the > 0 test, so the whole string is sent.
         int semicolpos = ((polylineType)obj).modifiers.IndexOf(';');
         string mod;
         if(semicolpos > 0) mod = ((polylineType)obj).modifiers.Substring(0,semicolpos);
              else mod = ((polylineType)obj).modifiers;
         this.SendString(sending_socket,mod);
        }
        else this.SendString(sending_socket, "-");
        

        // The count is sent before the positions so the receiver knows how many to read; unlike
        // polygons, no closing point is added.
        this.SendString(sending_socket,((polylineType)obj).points.GetLength(0).ToString());
        foreach(string point in ((polylineType)obj).points) {
            SendPosition(sending_socket, point);
        }
        this.ReceiveChar(sending_socket);     
   }
   //----------------------------------
   private void SendMultipoint4Points(object obj,System.Net.Sockets.Socket sending_socket) {
      // The tag is the type name with "4points" appended, followed by symbol, label and all four
      // points in their original order.
      this.SendString(sending_socket,obj.GetType().ToString() + "4points");   

      this.SendString(sending_socket, ((multipointType)obj).symbol);
              
      this.SendString(sending_socket, ((multipointType)obj).label);

      SendPosition(sending_socket, ((multipointType)obj).points[0]);
      SendPosition(sending_socket, ((multipointType)obj).points[1]);
      SendPosition(sending_socket, ((multipointType)obj).points[2]);
      
      SendPosition(sending_socket, ((multipointType)obj).points[3]);



      this.ReceiveChar(sending_socket);   
   }
   //----------------------------------
   private void SendMultipoint2Points(object obj,System.Net.Sockets.Socket sending_socket) {
      // Sends the two points in reverse order, point 1 then point 0.
      this.SendString(sending_socket,obj.GetType().ToString() + "2points");   

      this.SendString(sending_socket, ((multipointType)obj).symbol);
              
      this.SendString(sending_socket, ((multipointType)obj).label);

      SendPosition(sending_socket, ((multipointType)obj).points[1]);
      SendPosition(sending_socket, ((multipointType)obj).points[0]);

      this.ReceiveChar(sending_socket);   
   }
   //----------------------------------
   private void SendMultipoint2AsArrow(object obj,System.Net.Sockets.Socket sending_socket) {
      // Disguises the multipoint as an arrow, using the same field layout as the arrow branch in
      // SendLayer. Width is fixed at "0" and the points are reversed.
      this.SendString(sending_socket,"arrowType");   

      this.SendString(sending_socket, ((multipointType)obj).symbol);
              
      this.SendString(sending_socket, ((multipointType)obj).label);
      this.SendString(sending_socket, "0");

      SendPosition(sending_socket, ((multipointType)obj).points[1]);
      SendPosition(sending_socket, ((multipointType)obj).points[0]);

      this.ReceiveChar(sending_socket);   
   }
   //----------------------------------
   private void SendMultipointCat5(object obj,System.Net.Sockets.Socket sending_socket) {
      // Shares the tag ending in "1" with categories 1 and 6, but rotates the points into the
      // order 1, 2, 0.
      this.SendString(sending_socket,obj.GetType().ToString() + "1");   

      this.SendString(sending_socket, ((multipointType)obj).symbol);
              
      this.SendString(sending_socket, ((multipointType)obj).label);
      
      SendPosition(sending_socket, ((multipointType)obj).points[1]);
      SendPosition(sending_socket, ((multipointType)obj).points[2]);
      SendPosition(sending_socket, ((multipointType)obj).points[0]);

      this.ReceiveChar(sending_socket);   
   }
   //----------------------------------
   private void SendMultipointCat1(object obj,System.Net.Sockets.Socket sending_socket) {
      // Points are sent in their original order 0, 1, 2 under the tag ending in "1".
      this.SendString(sending_socket,obj.GetType().ToString() + "1");   

      this.SendString(sending_socket, ((multipointType)obj).symbol);
              
      this.SendString(sending_socket, ((multipointType)obj).label);

      SendPosition(sending_socket, ((multipointType)obj).points[0]);
      SendPosition(sending_socket, ((multipointType)obj).points[1]);
      SendPosition(sending_socket, ((multipointType)obj).points[2]);



      this.ReceiveChar(sending_socket);   
   }
   //---------------------------------
   private void SendMultipointCat2(object obj,System.Net.Sockets.Socket sending_socket) {
      // Category 2 is the only one sent with the tag ending in "2", with points in their original
      // order.
      this.SendString(sending_socket,obj.GetType().ToString() + "2");   

      this.SendString(sending_socket, ((multipointType)obj).symbol);
              
      this.SendString(sending_socket, ((multipointType)obj).label);

      SendPosition(sending_socket, ((multipointType)obj).points[0]);
      SendPosition(sending_socket, ((multipointType)obj).points[1]);
      SendPosition(sending_socket, ((multipointType)obj).points[2]);

      this.ReceiveChar(sending_socket);   
   }
   //-----------------------------------
   private void SendMultipointCat3(object obj,System.Net.Sockets.Socket sending_socket) {
      // Category 3 uses the tag ending in "3", with points in their original order.
      this.SendString(sending_socket,obj.GetType().ToString() + "3");   

      this.SendString(sending_socket, ((multipointType)obj).symbol);
              
      this.SendString(sending_socket, ((multipointType)obj).label);

      SendPosition(sending_socket, ((multipointType)obj).points[0]);
      SendPosition(sending_socket, ((multipointType)obj).points[1]);
      SendPosition(sending_socket, ((multipointType)obj).points[2]);



      this.ReceiveChar(sending_socket);   
   }
   //----------------------------------
   private void SendMultipointCat4(object obj,System.Net.Sockets.Socket sending_socket) {
      // Uses the same tag as category 3 but sends the points reversed: 2, 1, 0.
      this.SendString(sending_socket,obj.GetType().ToString() + "3");   

      this.SendString(sending_socket, ((multipointType)obj).symbol);
              
      this.SendString(sending_socket, ((multipointType)obj).label);

      SendPosition(sending_socket, ((multipointType)obj).points[2]);
      SendPosition(sending_socket, ((multipointType)obj).points[1]);
      SendPosition(sending_socket, ((multipointType)obj).points[0]);

      this.ReceiveChar(sending_socket);   
   }
   //----------------------------------
   private void SendMultipointCat6(object obj,System.Net.Sockets.Socket sending_socket) {
      // Same tag as categories 1 and 5, with points rotated to 2, 0, 1.
      this.SendString(sending_socket,obj.GetType().ToString() + "1");   

      this.SendString(sending_socket, ((multipointType)obj).symbol);
              
      this.SendString(sending_socket, ((multipointType)obj).label);

      SendPosition(sending_socket, ((multipointType)obj).points[2]);
      SendPosition(sending_socket, ((multipointType)obj).points[0]);
      SendPosition(sending_socket, ((multipointType)obj).points[1]);

      this.ReceiveChar(sending_socket);   
   }
   //----------------------------------
   private Socket ConnectTo3D() {
     // A new TCP socket is made on each call, so every command or layer uses its own connection.
     Socket connectSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
     // IPAddress.Parse accepts only a literal address, not a host name, and throws if the config
     // line is not one.
     IPAddress ip = IPAddress.Parse(m_Cfg3DAddr);
     IPEndPoint ep = new IPEndPoint(ip, 6666);
     // Connection failures are swallowed and reported by the message box below; callers must check
     // Connected on the returned socket.
     try { connectSocket.Connect(ep); } catch(SocketException) { }
     if(!connectSocket.Connected) MessageBox.Show("Can not connect to the 3D view");
     return connectSocket;
   }
   //----------------------------------
   private void SendPosition(Socket sok,string pos) {
      // A position string "x,y" goes out as two ASCII fields. Example: "12.5,48.3" is sent as
      // "12.5", a zero byte, "48.3", a zero byte. Any parts after the second comma are not sent.
      Encoding ascii = Encoding.ASCII;
      // A new one-byte array is all zeros, so this sends the zero terminator that ends each field.
      byte[] EndStr = new byte[1];

      string[] posSplit = pos.Split(',');
      byte[] byteData = ascii.GetBytes(posSplit[0]);
      sok.Send(byteData);
      sok.Send(EndStr);

      byteData = ascii.GetBytes(posSplit[1]);
      sok.Send(byteData);
      sok.Send(EndStr);
    }
   //----------------------------------
   private void SendString(Socket sok,string data) {
      // Text fields use the windows-1250 code page, while SendPosition uses ASCII.
      Encoding ascii = Encoding.GetEncoding("windows-1250");
      byte[] EndStr = new byte[1];
      // Null is sent as an empty field: a lone zero byte, which keeps the receiver's field count
      // aligned.
      byte[] byteData = ascii.GetBytes(data ?? "");
      sok.Send(byteData);
      sok.Send(EndStr);
    }
   //----------------------------------
   private int ReceiveChar(Socket sok) {
      byte[] receivedByte = new byte[1];
      // Receive blocks until at least one byte arrives. The callers discard the value and use the
      // call only to wait for the 3D view's acknowledgement.
      sok.Receive(receivedByte);
      return receivedByte[0];
   }
   //----------------------------------
   private void SendInt(Socket sok,int number) {
      byte[] byteData = new byte[2];
      // Two bytes, high byte first, so it holds 0 to 65535. Example: 1024 is sent as 0x04 then
      // 0x00.
      byteData[0] = (byte)(number/256);
      byteData[1] = (byte)(number%256);
      sok.Send(byteData);
   }
   //----------------------------------
   
   private void SendFile(Socket sok,string filename) {
        // Each chunk is a two-byte length followed by that many bytes.
        using(FileStream fs = File.OpenRead(filename)) {
        byte[] b = new byte[1024];    //buffer
        // The loop stops after the first chunk shorter than the 1024-byte buffer. Example: a
        // 2048-byte file is sent as chunks of 1024, 1024 and 0, and the zero-length chunk marks
        // the end.
        int rd;
        do {

            //bytes to read 
            rd = fs.Read(b,0,b.Length);


            //send size
            SendInt(sok,rd);

            //send data
            sok.Send(b,rd,SocketFlags.None);

        } while(rd == b.Length);

        fs.Close();
      }
   }
   //----------------------------------
   private void CloseConnection(Socket sok) {
      // Shutdown and Disconnect run only on a connected socket; Close runs on every socket, so a
      // failed connection is also released.
      if (sok.Connected) {
       sok.Shutdown(SocketShutdown.Both);
       sok.Disconnect(false);
      }
      sok.Close();
   }
  //----------------------------------
  private void ItemCheck(object sender, ItemCheckEventArgs e) {
     // The event fires before the new state takes effect, so NewValue gives the state being
     // applied. It also fires for the programmatic checks made in moveTo3D_Click.
     Socket sok = ConnectTo3D();
     if(sok.Connected) {
        // The command is followed by the layer name taken from the list entry at the event's
        // index.
        if(e.NewValue == CheckState.Checked) SendString(sok,"showlayer");
        else SendString(sok,"hidelayer");
        SendString(sok,layers3d_lb.Items[e.Index].ToString());
     }
     CloseConnection(sok);
  }
  //----------------------------------
  private void highliteselected_Click(object sender, System.EventArgs e) {
 
    // Each layer gets its own connection and a "setlayeralpha" command. The selected layer gets
    // "255" and every other layer "20"; with no selection, all layers get "20".
    for(int lb = 0;lb < layers3d_lb.Items.Count;lb++) {
        Socket sok = ConnectTo3D();
        if(sok.Connected) {
            SendString(sok,"setlayeralpha");
            SendString(sok,layers3d_lb.Items[lb].ToString()); //layer name
            if(layers3d_lb.SelectedIndex == lb) SendString(sok,"255"); else SendString(sok,"20");
        }
      CloseConnection(sok);
    } 
  }
  //----------------------------------
  private void cancelhighlite_Click(object sender, System.EventArgs e) {
    // Restores every listed layer's alpha to "255", undoing highliteselected_Click.
    for(int lb = 0;lb < layers3d_lb.Items.Count;lb++) {
        Socket sok = ConnectTo3D();
        if(sok.Connected) {
            SendString(sok,"setlayeralpha");
            SendString(sok,layers3d_lb.Items[lb].ToString()); //layer name
            SendString(sok,"255");
        }
        CloseConnection(sok);
    }
  }
  //----------------------------------
  //----------------------------------
  public string GenerateSymbol(string code) {

     // The symbol library is configured from the executable's directory on every call, before any
     // symbol is built.
     GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols.Symbol.InitConfig(Path.GetDirectoryName(Application.ExecutablePath));

     GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols.Symbol symbol = GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols.Symbol.FromApp6SymbolId(code);

     // The 60x50 bitmap is cleared to white and the symbol is drawn at (30,20) within it.
     Bitmap map = new Bitmap(60,50);  //symbol dimension
     Graphics bg = Graphics.FromImage(map);
     bg.Clear(Color.White);
     
     symbol.DrawOnPoint(new PointF(30,20),bg);
     bg.Dispose();


     // '*' is replaced with '-' for the file name only, after drawing. Example: "S*GP" is saved as
     // "S-GP.bmp".
     code = code.Replace('*','-');
     
     string path = Path.Combine("bitmaps", code + ".bmp");
     // The bitmaps directory, with one trailing separator, is used as the prefix that the resolved
     // file path must start with.
     string bitmapsDir = Path.GetFullPath("bitmaps").TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
     string fullPath = Path.GetFullPath(path);
     // Rejects any code whose resolved path leaves the bitmaps directory or whose file name is not
     // exactly the code plus ".bmp"; such codes raise ArgumentException before anything is saved.
     if(!fullPath.StartsWith(bitmapsDir, StringComparison.OrdinalIgnoreCase) || Path.GetFileName(fullPath) != code + ".bmp") {
        throw new ArgumentException("Invalid symbol code: " + code, "code");
     }
     // The path is relative to the current directory, and the bitmaps directory is not created
     // here.
     map.Save(path,ImageFormat.Bmp);
     map.Dispose();
     // Returns the relative path, which SendUnit both sends as a string and opens to stream the
     // file.
     return path;
       
  }
  //---------------------------------------------
  public void AddNvgDataItem(string layer,string label,string x,string y) {
     // Used for points, whose coordinates are already formatted strings.
     CNvgDataItem newItem = new CNvgDataItem();
     newItem.layer = layer;
     newItem.label = label;
     newItem.x = x;
     newItem.y = y;
     m_NvgDataItems.Add(newItem);
  }
  //---------------------------------------------
  public void AddNvgDataItem(string layer,string label,string pos) {
     CNvgDataItem newItem = new CNvgDataItem();
     newItem.layer = layer;
     newItem.label = label;
     // Splits "x,y" at the commas and keeps the first two parts as x and y.
     string[] posSplit = pos.Split(',');
     newItem.x = posSplit[0];
     newItem.y = posSplit[1];
     m_NvgDataItems.Add(newItem);
  }
  //---------------------------------------------
  public void FillNvgItemsListbox() {
     // Entries are added in m_NvgDataItems order, so a list index is also an index into
     // m_NvgDataItems.
     listBoxNvgItems.Items.Clear();
     foreach(CNvgDataItem item in m_NvgDataItems) {
       // Shown as layer, a backslash, then label.
       listBoxNvgItems.Items.Add(item.layer + "\\" + item.label);
     }   
  }
  //----------------------------------
  private void set3Dposition_Click(object sender, System.EventArgs e) {
     // Returns when nothing is selected, since SelectedIndex is -1 in that case.
     if(listBoxNvgItems.SelectedIndex < 0) return;

     {
        Socket sok = ConnectTo3D();
        if(sok.Connected) {
            SendString(sok,"movetoposition");
            // Relies on listBoxNvgItems and m_NvgDataItems sharing indices, as set up by
            // FillNvgItemsListbox.
            SendString(sok,m_NvgDataItems[listBoxNvgItems.SelectedIndex].x);
            SendString(sok,m_NvgDataItems[listBoxNvgItems.SelectedIndex].y);
        }
      CloseConnection(sok); 
     }
  }
  }
}

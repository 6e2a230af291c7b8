using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Branevik.Lib.Manager;
using Branevik.Lib.Tra;
using Branevik.Lib.Tra.TraOleNet;

namespace Branevik.PhotoManager.Classes
{
  /// <summary>
  /// This class is supposed to orchestrate all activities done between
  /// the ActiveReport and the ImageManager
  /// </summary>
  public class AppraiseItManager : SharedConfig
  {
    // dictionary that contains information about available form addenda
    private const string _PhotographAddendaXmlFile = "PhotoAddenda.xml";

    // xml node pertaining to the subject street address
    private const string _SubjectStreetAddress = "SubjectStreetAddress";

    // xml node pertaining to the subject second line of the address
    private const string _SubjectSecondLineAddress = "SubjectSecondLineAddress";

    // where the xml is located
    private string m_strPhotoAddendaDictionary;

    // major form id of the report
    private string m_majorFormId;

    // the photograph addenda dictionary
    private CAppraisalSettings m_PhotographAddendaSettings;

    /// <summary>
    /// Constructorrrrr
    /// </summary>
    public AppraiseItManager()
    {
      // The dictionary file is expected beside the application; InitAppraiseItManager throws
      // FileNotFoundException before anything reads it if it is missing.
      m_strPhotoAddendaDictionary = Path.Combine(this.AppDir, _PhotographAddendaXmlFile);
      m_PhotographAddendaSettings = new CAppraisalSettings();
    }

    private void GetAvailablePhotoAddendaForActiveReport(TraToolkit toolkit)
    {
      // Load the photograph addenda settings from xml local file
      Utilities.Serialization<CAppraisalSettings> serializer = new Utilities.Serialization<CAppraisalSettings>();
      // Deserializing replaces the settings object, so any IsInReport flags or frame data held
      // from an earlier load are discarded here.
      serializer.DeserializeFromXML(this.m_strPhotoAddendaDictionary, ref this.m_PhotographAddendaSettings);
      
      // Get a list of raw form names (i.e. sketch, timeadjustment) in order to
      // determine which addenda are available.
      string listPhotoAddenda = string.Empty;
      // Every toolkit call is made between WaitMutex and ReleaseMutex, and the finally block
      // releases the mutex even when the request throws.
      toolkit.WaitMutex();
      try
      {
        listPhotoAddenda = toolkit.DdeRequest("ListPhotoAddenda");
      }
      finally
      {
        toolkit.ReleaseMutex();
      }

      // Matching is a case-insensitive substring test on the whole returned list, so a form name
      // contained inside a longer one is also marked as present.
      string lowerFormNames = listPhotoAddenda.ToLower();

      // Determine which forms are in the report and mark it.     
      foreach (CAppraisalPhotoAddendum addendum in this.m_PhotographAddendaSettings.PhotographAddenda)
      {
        if (lowerFormNames.Contains(addendum.Formname.ToLower()))
        {
          // Flags are only ever set to true here, never cleared, so a form removed from the report
          // stays marked until the settings are reloaded.
          addendum.IsInReport = true;
        }
      }
    }

    /// <summary>
    /// Pulls in the appropriate data that exists in the report. Also marks the addenda as
    /// containing information.
    /// </summary>
    /// <param name="toolkit">A Toolkit object. pass this parameter around so we don't
    /// have to allocate memory unnecessarily</param>
    private void GetExistingDataFromReport(TraToolkit toolkit)
    {
      toolkit.WaitMutex();
      try
      {
        // get the major form Id
        this.MajorFormId = toolkit.GetMajorForm();

        // Go through the forms and just the data.
        TraComparableType comparableType;
        foreach(CAppraisalPhotoAddendum addendum in this.m_PhotographAddendaSettings.PhotographAddenda)
        {
          if(addendum.IsInReport)
          {
            // AddendumType must name a TraComparableType member, ignoring case; any other value
            // makes Enum.Parse throw while the mutex is held, and the finally block still releases
            // it.
            comparableType = (TraComparableType)Enum.Parse(typeof(TraComparableType), addendum.AddendumType, true);
            foreach(CAppraisalPhotoFrame frame in addendum.Frames)
            {
              frame.CurrentFrameImagePath = toolkit.GetImage(frame.FrameID);

              //For each form that allows you to edit data, change the label of the
              //row to the existing data.
              if(!addendum.AllowFrameDescription)
              {
                // For 3 units, the 3rd Unit column in sp_46_13 is same as first column of 2nd Unit.
                // Have to do this as a work around
                if (addendum.Formname.Equals("sp_35_13", StringComparison.OrdinalIgnoreCase) || 
                    addendum.Formname.Equals("sp_46_13", StringComparison.OrdinalIgnoreCase))
                {
                  // For these two forms, when the major form is ER5 or ER6, the address is read
                  // from the rental comparable grid instead of the type listed in the dictionary.
                  if (this.MajorFormId == "ER5" || this.MajorFormId == "ER6")
                  {
                    // comparableType is only set again once per addendum, so after this override
                    // every later frame of the same addendum also reads from the rental grid.
                    comparableType = TraComparableType.RentalComp;
                  }
                }
                
                if (comparableType == TraComparableType.Subject) // subject
                {
                  // Subject frames expect at least two cells; with fewer, the indexer throws.
                  frame.Cells[0].Text = toolkit.GetCellText(this.MajorFormId, _SubjectStreetAddress); // SubjectStreetAddress node from DFG                      
                  frame.Cells[1].Text = toolkit.GetCellText(this.MajorFormId, _SubjectSecondLineAddress); // SubjectSecondLineAddress node from DFG     
                }
                else // sales, rentals
                {
                  frame.Cells[0].Text = toolkit.GetCompGridData(comparableType, frame.ComparableIndex, TraCompGridItem.Address);
                  // Comparable frames may have a single cell, in which case only the address is
                  // filled and the location is skipped.
                  if (frame.Cells.Count > 1)
                  {
                    frame.Cells[1].Text = toolkit.GetCompGridData(comparableType, frame.ComparableIndex, TraCompGridItem.Location);
                  }                  
                }
              }
              else
              {
                foreach (CAppraisalPhotoFrameCell cell in frame.Cells)
                {
                  // the CellID is the node found in the DFG                  
                  cell.Text = toolkit.GetCellText(addendum.Formname, cell.CellID);
                }
              }
            }
          }
        }
      }
      finally
      {
        toolkit.ReleaseMutex();        
      }
    }

    /// <summary>
    /// Initializes the data source object for back reference
    /// Determines which forms are 'in' the report.
    /// Populates the data source object with default data from TRA and other saved places.
    /// </summary>
    /// <param name="toolkit">A Toolkit object. pass this parameter around so we don't
    /// have to allocate memory unnecessarily</param>
    public void InitAppraiseItManager(TraToolkit toolkit)
    {
      // check to make sure that the xml containing the form data exists
      if (!File.Exists(this.m_strPhotoAddendaDictionary))
      {
        string msg = String.Format("The photo addenda dictionary does not exist at {0}'{1}'.", Environment.NewLine, this.m_strPhotoAddendaDictionary);
        throw new FileNotFoundException(msg);
      }
      
      // Determine which forms are in the report
      GetAvailablePhotoAddendaForActiveReport(toolkit);

      // Populate the dataset with general information and data in report. Make the grid read only.
      GetExistingDataFromReport(toolkit);
    }

    /// <summary>
    /// Pulls in the appropriate data that exists in the report. Also marks the addenda as
    /// containing information. 
    /// </summary>
    /// <param name="toolkit">A Toolkit object. pass this parameter around so we don't
    /// have to allocate memory unnecessarily</param>
    public void UpdateReportData(TraToolkit toolkit)
    {
      // This rereads the images and captions but does not recheck which addenda are in the report.
      this.GetExistingDataFromReport(toolkit);
    }

    /// <summary>
    /// This will transfer all the filled data fields to the active report
    /// </summary>
    /// <param name="toolkit">The toolkit running for the active report</param>
    public void TransferToAppraisal(TraToolkit toolkit, bool bOptimizeImages)
    {
      toolkit.WaitMutex();
      try
      {
        // Only addenda flagged HasBeenEdited are written back; the rest of the report is left
        // untouched.
        foreach (CAppraisalPhotoAddendum addendum in m_PhotographAddendaSettings.PhotographAddenda)
        {
          Console.WriteLine("[{0}] :: Checking addenda: {1}", DateTime.Now.ToString(), addendum.Title);
          if (addendum.HasBeenEdited)
          {
            Console.WriteLine("[{0}] :: Transferring addenda: {1}", DateTime.Now.ToString(), addendum.Title);
            foreach (CAppraisalPhotoFrame frame in addendum.Frames)
            {
              Console.WriteLine("[{0}] :: ****Start Transferring Photo Frame: {1}", DateTime.Now.ToString(), frame.FrameID);

              // Go through the stored file path
              string fileName = frame.CurrentFrameImagePath == null ? "" : frame.CurrentFrameImagePath;
              string optimizedFilename = string.Empty;
              Console.WriteLine("[{0}] :: Filename ({1})", DateTime.Now.ToString(), fileName);
              //If the file exists, transfer it.
              if (File.Exists(fileName))
              {     
                // Set Image - Optimize Image if chosen by user                                
                if (bOptimizeImages)
                {
                  Console.WriteLine("[{0}] :: Optimize Image: {1}", DateTime.Now, fileName);
                  // The optimized copy goes to a new temporary file, so the user's source image is
                  // not overwritten.
                  optimizedFilename = Utilities.ImageManipulation.CreateNewTempFilePath();
                  // The copy is 1024 pixels wide, kept at the source's ratio, and saved at JPEG
                  // quality 90.
                  Utilities.ImageManipulation.OptimizeImage(fileName, optimizedFilename,
                    1024,
                    90);
                  Console.WriteLine("[{0}] :: Before Set Image (1)", DateTime.Now.ToString());
                  toolkit.SetImage(frame.FrameID, optimizedFilename);
                  Console.WriteLine("[{0}] :: After Set Image (1)", DateTime.Now.ToString());
                  // The frame now points at the temporary copy, so a second transfer optimizes
                  // that copy again rather than the first source.
                  frame.CurrentFrameImagePath = optimizedFilename;
                }
                else // do NOT optimize
                {
                  Console.WriteLine("[{0}] :: Before Set Image (2)", DateTime.Now.ToString());
                  toolkit.SetImage(frame.FrameID, fileName);
                  Console.WriteLine("[{0}] :: After Set Image (2)", DateTime.Now.ToString());
                }
              }
              else //Reset the image in the frame
              {
                Console.WriteLine("[{0}] :: Before Set Image (3)", DateTime.Now.ToString());
                toolkit.SetImage(frame.FrameID, "");
                Console.WriteLine("[{0}] :: After Set Image (3)", DateTime.Now.ToString());
              }

              // Only set the text of the cells if they are comparables
              if (frame.ComparableIndex > 0)
              {
                // Go through the child rows and transfer the description.
                foreach (CAppraisalPhotoFrameCell cell in frame.Cells)
                {
                  // Empty cells are skipped, so clearing a caption in the tool leaves the old text
                  // in the report.
                  if (cell.Text.Length > 0)
                  {
                    Console.WriteLine("[{0}] :: Before Cell Text {1}", DateTime.Now.ToString(), cell.CellID);
                    toolkit.SetCellText(addendum.Formname, cell.CellID, cell.Text);
                    Console.WriteLine("[{0}] :: Before Cell Text {1}", DateTime.Now.ToString(), cell.CellID);
                  }
                }
              }
            }            
          }
        }

        Console.WriteLine("Transfer of All Addenda Complete");
      }
      finally
      {
        toolkit.ReleaseMutex();
      }
    }

    public string GetPhotographFrameDescription(string inFrameID)
    {
      string description = string.Empty;
      
      foreach (CAppraisalPhotoAddendum addendum in this.AvailablePhotographAddenda)
      {
        foreach (CAppraisalPhotoFrame frame in addendum.Frames)
        {
          if (frame.FrameID == inFrameID)
          {
            description = frame.FrameDescription;
            // The break only leaves the inner loop; scanning continues, so a duplicate FrameID in
            // a later addendum overrides the earlier match.
            break;
          }
        }
      }
      
      // An empty string means no frame carries that ID.
      return description;
    }

    #region --- Properties ---

    /// <summary>
    /// Path to temporary backup image folder. If it does not exist,
    /// then create folder. Returns path located in <source>My Documents</source>.
    /// </summary>
    public string TempBackupImageFolder
    {
      get
      {
        // The path is built on every read, and the folder is created if it does not yet exist.
        string backupFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
          "My " + this.ApplicationName,
          this.ProgramName, "Backup");

        if (!Directory.Exists(backupFolder))
        {
          Directory.CreateDirectory(backupFolder);
        }

        return backupFolder;
      }
    }

    /// <summary>
    /// Path to temporary images folder. Returns path located in <source>My Documents</source>.
    /// </summary>
    public string TempImageFolder
    {
      get
      {
        // Unlike the backup folder, this one is not created here; callers must make sure it
        // exists.
        string backupFolder = Path.Combine(
          Environment.GetFolderPath(Environment.SpecialFolder.Personal),
          "My " + this.ApplicationName,
          this.ProgramName, "TempImages");

        return backupFolder;
      }
    }

    /// <summary>
    /// Custom photo description file path
    /// </summary>
    public string CustomPhotoDescriptionsFilePath
    {
      get
      {
        string photoDescriptionsFile = string.Empty;

        // set the path to where the custom file will be stored
        if (Branevik.PhotoManager.Properties.Settings.Default.UseGroupPhotoDescriptions)
        {
          // A group setting puts the file in the shared data folder; otherwise it is a
          // per-installation file under the add-on folder.
          photoDescriptionsFile = Path.Combine(
                                                this.DataDir,
                                                "GroupPhotoDescriptions.txt");
        }
        else
        {
          photoDescriptionsFile = Path.Combine(
                                                this.AppDir, "ADDONS", "IMAGEMANAGER",
                                                "UserPhotoDescriptions.txt");
        }

        return photoDescriptionsFile;
      }
    }

    /// <summary>
    /// Returns the full list of pre-populated photograph descriptions.
    /// </summary>
    public List<string> PhotographDescriptions
    {
      get
      {
        // The list is copied first, so adding custom lines never changes the settings held in
        // memory.
        List<string> photographDescriptions = new List<string>(this.m_PhotographAddendaSettings.PhotographDescriptions);

        // Find the custom file
        string customFilePath = CustomPhotoDescriptionsFilePath;

        if (File.Exists(customFilePath))
        {
          using (StreamReader sr = new StreamReader(customFilePath))
          {
            string line = sr.ReadLine();
            while (line != null)
            {
              // Blank lines are skipped, but duplicates of the preset descriptions are kept.
              if (line.Length > 0)
              {
                photographDescriptions.Add(line);
              }
              line = sr.ReadLine();
            }
          }
        }

        return Utilities.IOUtility.SortAlphabetically(photographDescriptions, true);
      }
    }

    /// <summary>
    /// Returns the license product id for the Image Manager
    /// </summary>
    public override int LicensingProductId
    {
      get { return 20; }
    }

    /// <summary>
    /// Returns the license product version for the Image Manager
    /// </summary>
    public override double LicensingProductVersion
    {
      get { return 1.0; }
    }

    /// <summary>
    /// Returns the icon for the Image Manager
    /// </summary>
    public override Icon ProgramIcon
    {
      get { return Properties.Resources.PhotoManager; }
    }

    /// <summary>
    /// Returns the program name for the Image Manager
    /// </summary>
    public override string ProgramName
    {
      get { return "Image Manager"; }
    }

    /// <summary>
    /// Returns the list of available photograph addenda for the current report.
    /// </summary>
    public List<CAppraisalPhotoAddendum> AvailablePhotographAddenda
    {
      get { return this.m_PhotographAddendaSettings.PhotographAddenda; }
      set { this.m_PhotographAddendaSettings.PhotographAddenda = value; }
    }

    /// <summary>
    /// Gets whether the report is a 3x5 report. We have to tell this to the manager because
    /// it doesn't want to print the signatures on the 3x5 report.
    /// </summary>
    public bool IsReport3X5
    {
      get
      {
        bool is3X5 = false;
        foreach (CAppraisalPhotoAddendum addendum in this.AvailablePhotographAddenda)
        {
          // The form name is compared exactly and case-sensitively here, unlike the
          // case-insensitive matching used when marking addenda.
          if (addendum.Formname == "subphoto" && addendum.IsInReport)
          {
            is3X5 = true;
            break;
          }
        }

        return is3X5;
      }
    }

    /// <summary>
    /// Gets the major form Id for this report.
    /// </summary>
    public string MajorFormId
    {
      private set
      {
        this.m_majorFormId = value;
      }
      get
      {
        return this.m_majorFormId;
      }
    }

    #endregion --- Properties ---
  }
}

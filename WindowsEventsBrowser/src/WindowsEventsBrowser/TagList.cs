using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace WindowsEventsBrowser
{
  /// <summary>
  /// Models a single entry in the TagList, defining a TagID to be applied to events in the Win Event Log
  /// with a given EventID on all Operating Systems, or one defining a TagID to be applied to events in the
  /// Win Event Log with a given EventID on an OS of a particular version (osVersion being the string such as "Windows 10")
  /// </summary>
  [Serializable]
  public class TagEntry
  {
    /// <summary>
    /// Matched against the event ID of a log entry; a TagList may hold more than one entry for the
    /// same ID when each names a different osVersion.
    /// </summary>
    public int eventID;
    public string tagID;
    /// <summary>
    /// Left null for an entry meant to apply on every Windows version.
    /// </summary>
    public string osVersion;
    public string tagName;

    public TagEntry()
    {
    }
  }


  /// <summary>
  /// Models a 'dictionary' from Windows Log Events to Tags.
  /// 
  /// Windows Log events of a specific EventID are tagged with a tag in the tagEntries field
  /// Optionally, the tag applied to a windows log event can vary depending on the OS Version
  /// 
  /// For example :
  /// 
  /// put tag ABC on every Windows Log Event with ID 555, on all Windows versions
  /// put tag ABC on every Windows Log Event with ID 777, onlly on Windows 10 (where 777 is something completely different on Windows 7)
  /// </summary>

  [Serializable()]
  public class TagList
  {
    /// <summary>
    /// XmlSerializer fills this public field, so its name and type define the element layout of the
    /// tag file.
    /// </summary>
    public List< TagEntry > entries; 

    public TagList()
    {
      entries    = new List< TagEntry >();
    }

    /// <summary>
    /// Loads the XML file at the specified path, containing a serialized TagList object
    /// and creates a new (de-serialized) TagList object from that
    /// </summary>
    /// <param name="_path"></param>
    /// <returns>A newly allocated TagList object loaded from the given file, or null if loading failed</returns>
    public static TagList LoadTags( string _path )
    {
      TagList            tagList = null;
      StreamReader       reader  = null;

      try
      {
        LANDETROLog.LogInfo( "Loading tag entries from {0}", _path );

        reader              = new StreamReader( _path); 
        // XmlSerializer needs the parameterless constructors of both classes and reads only public
        // fields.
        XmlSerializer xml   = new XmlSerializer( typeof(TagList) );
        tagList             = (TagList)xml.Deserialize(reader);

        LANDETROLog.LogInfo( "Loaded {0} tag entries from {1}", tagList.entries.Count, _path );
      }
      catch( Exception ex )
      {
        // Any failure to open, read or parse the file ends up here, and tagList stays null, so
        // callers must check for null.
        LANDETROLog.LogException( ex );
      }

      // Closing here rather than in a finally still runs after a caught failure, since every
      // exception is swallowed above.
      if( reader != null )
      {
        reader.Close();
      }

      return tagList;
    }
  }
}

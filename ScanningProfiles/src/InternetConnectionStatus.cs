using System;
using System.Net;

using CalvaTro;

/// <summary>
/// Checks Internet access with an HTTP request and caches the outcome for the whole application in
/// the framework shared object "hasNetConnection".
/// </summary>
public class InternetConnectionStatus
{
  private IFramework framework;

  /// <summary>
  /// Class constructor.
  /// </summary>
  /// <param name="framework">Framework</param>
  public InternetConnectionStatus(IFramework framework)
  {
    this.framework = framework;
  }

  /// <summary>
  /// Checks if in the network is Internet connection.
  /// </summary>
  /// <param name="url">URL</param>
  /// <returns>True if it is Internet connection, false otherwise</returns>
  private bool IsConnectedToInternet(string url)
  {
    bool result = false;

    try
    {
      try
      {
        HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(url);
        HttpWebResponse myResponse = (HttpWebResponse)myRequest.GetResponse();

        // Only a 200 status counts as connected; any other status is treated as no connection.
        if (HttpStatusCode.OK == myResponse.StatusCode)
        {
          myResponse.Close();
          result = true;
        }
        else
        {
          result = false;
        }        
      }
      catch (WebException)
      {
        result = false;
      }
      // The result is cached even when it is false. After that, IsConnected returns false without
      // sending another request.
      framework.SetSharedObject("hasNetConnection", result);
    }
    catch (Exception e)
    {
      LANDETROLog.LogError("Exception: {0}", e.Message);
    }

    return result;
  }

  /// <summary>
  /// Checks if this computer is connected to network.
  /// </summary>
  /// <param name="url">URL</param>
  /// <returns>Returns true if it is connected to network, false if it is not</returns>
  public bool IsConnected(string url)
  {
    bool result = false;

    try
    {
      object objValue = framework.GetSharedObject("hasNetConnection");

      // Null means no check has been made yet. A cached true still triggers a fresh request, so
      // only a cached false short-circuits the check.
      if (objValue == null || (bool)objValue)
      {
        if (IsConnectedToInternet(url))
        {
          result = true;
          return result;
        }
      }
      result = false;
    }
    catch (Exception e)
    {
      LANDETROLog.LogError("Exception: {0}", e.Message);
    }    
    return result;
  }
}

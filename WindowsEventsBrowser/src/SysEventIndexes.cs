/// <summary>
/// Assigns fixed, consecutive zero-based positions, 0 through 18, to nineteen system properties of
/// an event, from provider name and GUID through event ID, level, timestamps, correlation and
/// execution IDs, channel, computer and user SID to version.
/// </summary>
enum SysEventIndexes
{
  idProviderName                  = 0,
  idProviderGuid                  = 1,
  idEventSourceName               = 2,
  idEventID                       = 3,
  idEventIDQualifiers             = 4,
  idLevel                         = 5,
  idTask                          = 6,
  idOpcode                        = 7,
  idKeywords                      = 8,
  idTimeCreated                   = 9,
  idEventRecordID                 = 10,
  idCorrelationActivityID         = 11,
  idCorrelationRelatedActivityID  = 12,
  idExecutionProcessID            = 13,
  idExecutionThreadID             = 14,
  idChannel                       = 15,
  idComputer                      = 16,
  idSecurityUserSID               = 17,
  idVersion                       = 18,
}

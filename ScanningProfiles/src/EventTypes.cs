namespace ScanningProfiles
{
	/// <summary>
	/// The Windows event types a rule condition accepts, in the order of the dialog's list:
	/// Error, Warning, Information, Success audit, Failure audit (TYPE 1, 2, 4, 8, 16).
	/// Public setters and the empty constructor are for the XmlSerializer of RuleCondition.
	/// </summary>
	public class EventTypes
	{
		public bool IsError { get; set; }
		public bool IsWarning { get; set; }
		public bool IsInformation { get; set; }
		public bool IsSuccess { get; set; }
		public bool IsFailure { get; set; }

		public EventTypes()
		{
		}

		public EventTypes(bool isError, bool isWarning, bool isInformation, bool isSuccess, bool isFailure)
		{
			IsError = isError;
			IsWarning = isWarning;
			IsInformation = isInformation;
			IsSuccess = isSuccess;
			IsFailure = isFailure;
		}
	}
}

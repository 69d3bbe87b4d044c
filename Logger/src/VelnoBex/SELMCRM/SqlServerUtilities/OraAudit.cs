/*
 * Declares two enums for audit settings: one for the statement and object categories that can be
 * audited, and one for whether successful attempts, failed ones or both are covered.
 */
using System.Data.OracleClient;
using com.raldarel.common;
using VelnoBex.SELMCRM.SqlServerUtilities;

namespace VelnoBex.SELMCRM.SqlServerUtilities
{
	public enum StatementAuditOperations
	{ 
		/// <summary>
		/// ALL is the first member, so it has value 0 and is what an uninitialized or default
		/// StatementAuditOperations holds.
		/// </summary>
		ALL, 
		ALTER_SEQUENCE, 
		ALTER_TABLE, 
		COMMENT_TABLE, 
		DELETE_TABLE, 
		EXECUTE_PROCEDURE, 
		GRANT_DIRECTORY, 
		GRANT_PROCEDURE, 
		GRANT_SEQUENCE, 
		GRANT_TABLE, 
		GRANT_TYPE, 
		INSERT_TABLE, 
		LOCK_TABLE, 
		SELECT_SEQUENCE, 
		SELECT_TABLE, 
		UPDATE_TABLE,
		CLUSTER,
		CONTEXT,
		DATABASE_LINK,
		DIMENSION,
		DIRECTORY,
		INDEX,
		MATERIALIZED_VIEW,
		NOT_EXISTS,
		PROCEDURE,
		PROFILE,
		PUBLIC_DATABASE_LINK,
		PUBLIC_SYNONYM,
		ROLE,
		ROLLBACK_SEGMENT,
		SEQUENCE,
		SESSION,
		SYNONYM,
		SYSTEM_AUDIT,
		SYSTEM_GRANT,
		TABLE,
		TABLESPACE,
		TRIGGER,
		TYPE,
		USER,
		VIEW
	};

	public enum SuccessAuditoperations
	{
		SUCCESS,
		FAILURE,
		BOTH,
		// names Computers uses for the same values
		onSuccess = SUCCESS,
		onFailure = FAILURE,
		onAll = BOTH
	};
}

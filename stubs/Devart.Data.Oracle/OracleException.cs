// Stands in for Devart dotConnect for Oracle (not available): the exception type callers test
// for. No Oracle provider runs here, so nothing throws it.
using System;
using System.Data.Common;

namespace Devart.Data.Oracle
{
	[Serializable]
	public class OracleException : DbException
	{
	}
}

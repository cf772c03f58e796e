/*
 * Owns a SqlConnection and disposes it when the handle is reset to another connection or disposed
 * itself.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace MarshalSupport
{
	internal class SqlConnectionHandle : IDisposable
	{
		private SqlConnection m_handle;

		public SqlConnectionHandle()
		{
			m_handle = null;
		}

		public SqlConnection GetConnection()
		{
			return m_handle;
		}

		public SqlConnection op_MemberSelection()
		{
			return m_handle;
		}

		/// <summary>
		/// Returns a non-null string when a connection is held and null otherwise, so callers test
		/// the result against null instead of a bool.
		/// </summary>
		public string op_Implicit()
		{
			string retValue;
			if (m_handle != null)
			{
				retValue = _detail_class._safe_true;
			}
			else
			{
				retValue = _detail_class._safe_false;
			}
			return retValue;
		}

		public void reset()
		{
			reset(null);
		}

		/// <summary>
		/// The old connection is disposed only when it differs from the new one. Resetting to the
		/// same instance keeps it open.
		/// </summary>
		public void reset(SqlConnection _new_ptr)
		{
			if (m_handle != _new_ptr)
			{
				if (m_handle != null)
				{
					IDisposable Disposable = m_handle;
					Disposable.Dispose();
				}
				m_handle = _new_ptr;
			}
		}

		/// <summary>
		/// m_handle is left set after disposal, so GetConnection still returns the disposed
		/// connection.
		/// </summary>
		private void DisposeManaged()
		{
			if (m_handle != null)
			{
				IDisposable Disposable = m_handle;
				Disposable.Dispose();
			}
		}

		private bool valid()
		{
			return m_handle != null;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			if (bDisposing)
			{
				DisposeManaged();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

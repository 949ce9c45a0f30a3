using UnityEngine;
using System.Collections;

namespace VoxelBusters.Utility
{
	/// <summary>
	/// Holds one enumerator and advances it a step per Update, since editor code cannot yield it.
	/// </summary>
	public class EditorCoroutine 
	{
		#region Fields

		private bool				m_finishedCoroutine;

		#endregion


		#region Properties

		public IEnumerator CoroutineMethod {get; private set;}

		#endregion

		#region Constructors

		/// <summary>
		/// Both constructors are private, so instances come only from inside this class.
		/// </summary>
		private EditorCoroutine ()
		{}

		/// <summary>
		/// Holds the enumerator of a coroutine, since unity does not provide option for its yielding in editors
		/// </summary>
		/// <param name="_enumerator">Enumerator.</param>
		private EditorCoroutine (IEnumerator _enumerator)
		{
			//Cache variables
			this.CoroutineMethod		= _enumerator;

			//Set variables
			m_finishedCoroutine			= false;
		}

		#endregion

		#region Static methods

		public static EditorCoroutine StartCoroutine (IEnumerator _enumerator)
		{
			EditorCoroutine _editorCoroutine	   = new EditorCoroutine (_enumerator);
#if UNITY_EDITOR
			UnityEditor.EditorApplication.update  += _editorCoroutine.Update;
#endif
			return _editorCoroutine;
		}

		#endregion

		#region Member methods	

		public void StopCoroutine ()
		{
			m_finishedCoroutine			= true;
#if UNITY_EDITOR
			UnityEditor.EditorApplication.update  -= Update;
#endif
		}

		/// <summary>
		/// Update function updates state of the current coroutine method until it completes
		/// </summary>
		private void Update ()
		{
			// MoveNext returns false once the enumerator runs out; CoroutineMethod must be
			// non-null here.
			if (!this.CoroutineMethod.MoveNext ())
			{
				StopCoroutine ();
			}
		}

		#endregion
	}
}

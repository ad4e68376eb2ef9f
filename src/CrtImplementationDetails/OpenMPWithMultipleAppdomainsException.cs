/*
 * Defines a serializable exception that carries no data of its own; the protected constructor
 * restores it from serialization info and the public one builds it with the default message.
 */
namespace CrtImplementationDetails
{
	using System;
	using System.Runtime.Serialization;
	[Serializable]
	internal class OpenMPWithMultipleAppdomainsException : Exception
	{
		#region constructors

		protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{
		}

		/// <summary>
		/// Instantiate a OpenMPWithMultipleAppdomainsException derivative.
		/// </summary>
		public OpenMPWithMultipleAppdomainsException() : base()
		{
		}
				#endregion
	}
}

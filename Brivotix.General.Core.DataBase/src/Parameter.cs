using System;
using System.Data.OleDb;
namespace Brivotix.General.Core.DataBase
{
	/// <summary>
	/// Query and Stored procedures parameter
	/// </summary>
	public class Parameter : MarshalByRefObject
	{
		/// <summary>
		/// Parameter type
		/// </summary>
		public enum Types{
			/// <summary>True or False</summary>
			Boolean = 0,
			/// <summary>Character</summary>
			Char = 1,
			/// <summary>Currency</summary>
			Currency = 2,
			/// <summary>Date and Time</summary>
			Date = 3,
			///<summary>Decimal</summary>
			Decimal = 4,
			/// <summary>Numeric</summary>
			Numeric = 5,
			/// <summary>Single</summary>
			Single = 6,
			/// <summary>Varchar</summary>
			Varchar = 7
		};

		/// <summary>
		/// Direction type
		/// </summary>
		public enum Directions{
			/// <summary>Input parameter</summary>
			In = 0,
			/// <summary>Out parameter</summary>
			Out = 1,
			/// <summary>Input and Output parameter</summary>
			InOut = 2,
			/// <summary>Return parameter</summary>
			Return = 3
		}



		private string strParameterName;
		private object oParameterValue;
		private Types oType;
		private Directions oDirection;
		/// <summary>Size (Only string)</summary>
		public int intSize;

		/// <summary>
		/// Direction
		/// </summary>
		public Directions Direction
		{
			get
			{
				return oDirection;
			}
			set
			{
				oDirection = value;
			}
		}
		/// <summary>
		/// Parameter name
		/// </summary>
		public string Name
		{
			get
			{
				return strParameterName;
			}
			set
			{
				strParameterName = value;
			}
		}
		/// <summary>
		/// Assign value to a parameter
		/// </summary>
		public object Value
		{
			get
			{
				return oParameterValue;
			}
			set
			{
				oParameterValue = value;
			}
		}

		/// <summary>
		/// Data type
		/// </summary>
		public Types  Type
		{
			get
			{
				return oType;
			}
			set
			{
				oType = value;
			}
		}

		/// <summary>
		/// Size (Only string)
		/// </summary>
		public int Size
		{
			get
			{
				return intSize;
			}
			set
			{
				intSize = value;
			}
		}

		/// <summary>
		/// Create a new instance of Parameter
		/// </summary>
		///<overloads>
		///Create a new instance of Parameter
		///</overloads>
		///<summary>
		///Create a new instance of Parameter
		///</summary>
		///<param name="name">Name</param>
		///<param name="value">Value</param>
		public Parameter(string name, object value)
		{
			strParameterName = name;
			oParameterValue = value;
			oType = Types.Varchar;
			// The size is the length of the value's text, so "abc" gives 3 and 12345 gives 5. A
			// null value (a database null) gives 0.
			intSize = Convert.ToString(value).Length;
			oDirection = Directions.In;
		}

		/// <summary>
		/// Create a new instance of Parameter with a specific type
		/// </summary>
		/// <param name="name">Name</param>
		/// <param name="value">Value</param>
        /// <param name="type"></param>
		public Parameter(string name, object value, Types type)
		{
			strParameterName = name;
			oParameterValue = value;
			oType = type;
			// For types other than Varchar and Char, the size stays 0 so the provider infers it.
			if((type == Types.Varchar) || (type == Types.Char))
				intSize = Convert.ToString(value).Length;
			oDirection = Directions.In;
		}

		/// <summary>
		/// Create a new instance of Parameter with a specific direction
		/// </summary>
		/// <param name="name">Name</param>
		/// <param name="value">Value</param>
        /// <param name="direction">Direction</param>
		public Parameter(string name, object value, Directions direction)
		{
			strParameterName = name;
			oParameterValue = value;
			oDirection = direction;
			oType = Types.Varchar;
			// The size follows the input text. An Out parameter needs a value whose text is at
			// least as long as the expected result, or the output may be truncated. A null value
			// gives 0.
			intSize = Convert.ToString(value).Length;
		}

		/// <summary>
		/// Create a new instance of Parameter with a specific direction and type
		/// </summary>
		/// <param name="name">Name</param>
		/// <param name="value">Value</param>
        /// <param name="type">Type</param>
        /// <param name="direction">Direction</param>
		public Parameter(string name, object value, Types type, Directions direction)
		{
			strParameterName = name;
			oParameterValue = value;
			oDirection = direction;
			oType = type;
			// A size of 0 leaves the size to the provider. Use the five-argument constructor for
			// string outputs.
			intSize = 0;
		}

		/// <summary>
		/// Create a new instance of Parameter with a specific direction, type and size
		/// </summary>
		/// <param name="name">Name</param>
		/// <param name="value">Value</param>
        /// <param name="type">Type</param>
        /// <param name="size">Size</param>
        /// <param name="direction">Direction</param>
        public Parameter(string name, object value, Types type, int size, Directions direction)
		{
			strParameterName = name;
			oParameterValue = value;
			oDirection = direction;
			oType = type;
			intSize = size;
		}

	}
}

using System;
using System.Data.SqlTypes;

namespace Brarito.NAnt.TimeKeeper.Tasks
{ 
    public class DateTimePrimitive : Primitive
    {
        // Holds the point of time used. Primarily for testing purposes.
        public static DateTimePrimitive Now = null;       
        
        private DateTime _data;
        
        #region Constructors
        public DateTimePrimitive(Object datePrimitive)
        {
            // A null argument yields DateTime.MinValue; a string is parsed with the current
            // culture, and a value that cannot be converted throws.
            _data = Convert.ToDateTime(datePrimitive);
        }
        #endregion
        
        #region Properties
        public DateTime Data { get { return _data; } }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the fixed point of time when one is set, otherwise the current time.
        /// </summary>
        public static DateTime GetNow()
        {
            // A non-null Now pins every GetNow call to that instant. Set it back to null to return
            // to the clock.
            if (Now != null)
                return Now._data;

            // Local time, not UTC.
            return DateTime.Now;
        }

        public override string ToString()
        {
            // Uses the current culture's default format. Primitive.Equals compares this text, so
            // equality follows that format.
            return _data.ToString();
        }

        /// <devdoc>
        ///     Allow automatic conversion from internal primitive type to CLR DATETIME datatype
        /// </devdoc>
        public static implicit operator DateTime(DateTimePrimitive aDate)
        {
            // A null argument throws NullReferenceException.
            return aDate._data;
        }
               
        /// <devdoc>
        ///     Allow automatic conversion from CLR DATETIME datatype to this primitive type
        /// </devdoc>
        public static implicit operator DateTimePrimitive(DateTime aDate)
        {
            return new DateTimePrimitive(aDate);
        }

        public static TimeSpan operator -(DateTimePrimitive left, DateTimePrimitive right)
        {
            // Positive when left is later. Neither side may be null.
            return (DateTime)left - (DateTime)right;
        }

        /// <summary>
        /// Converts this instance to equivalent SQL types
        /// </summary>
        public virtual SqlDateTime ToSqlDateTime()
        {
            // Values outside the SqlDateTime range throw SqlTypeException, including
            // DateTime.MinValue from a null constructor argument.
            return _data;
        }

        /// <summary>
        /// Supports comparision to Data.SqlTypes.SqlDateTime
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SqlDateTime)
                return ((SqlDateTime) obj).Equals(ToSqlDateTime());

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}

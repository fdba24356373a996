/*
 * Base for value wrappers that count as equal when their runtime types and string forms both
 * match.
 */
namespace Brarito.NAnt.TimeKeeper.Tasks {
	public abstract class Primitive {

		#region Methods

		public override bool Equals(object obj) {

			return obj.GetType() == GetType() && obj.ToString() == ToString();
		}

		public override int GetHashCode() {

			return base.GetHashCode();
		}

		public virtual bool IsNull() {

			return false;	
		}
		#endregion
	}
}

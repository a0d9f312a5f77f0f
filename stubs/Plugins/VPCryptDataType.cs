// Stands in for the VPCryptDataType anti-cheat value types: the value is kept plainly, nothing is encrypted or checked.
namespace VPCryptDataType
{
	/// <summary>Called when a guarded value is found tampered with (never, here).</summary>
	public delegate bool FNCryptError(string errorMessage);

	public class VPFloat
	{
		float mValue;

		public VPFloat() { }
		public VPFloat(float value) { mValue = value; }

		public float _Value { get { return mValue; } set { mValue = value; } }
		public float _PlainValue { get { return mValue; } }

		public void SetCryptErrorHandler(FNCryptError handler) { }
		public void SetCryptKey(uint key) { }
	}

	public class VPInt
	{
		int mValue;

		public VPInt() { }
		public VPInt(int value) { mValue = value; }

		public int _Value { get { return mValue; } set { mValue = value; } }
		public int _PlainValue { get { return mValue; } }
	}
}

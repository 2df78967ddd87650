/*
 * Exposes the hex edit control to UI Automation as a custom control whose class name is the
 * control's type name, adding no patterns or children of its own.
 */
using System.Windows.Automation.Peers;

namespace AnalyzeBin {
	/// <summary>
	/// CBinaryEditControlのオートメーションピア
	/// </summary>
	public class BinaryEditControlAutomationPeer : FrameworkElementAutomationPeer {
		public BinaryEditControlAutomationPeer(CBinaryEditControl owner) : base(owner) {
		}

		protected override string GetClassNameCore() {
			return nameof(CBinaryEditControl);
		}

		protected override AutomationControlType GetAutomationControlTypeCore() {
			return AutomationControlType.Custom;
		}
	}
}

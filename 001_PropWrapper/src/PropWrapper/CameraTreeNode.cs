/*
 * A tree node that ties a camera object to its settings and shows them as a tooltip, built in the
 * constructor and rebuilt whenever UpdateToolTip is called after the settings change.
 */
using System.Text;
using System.Windows.Forms;
using QuadeDor.StorageObjects;

namespace PropWrapper {
	class CameraTreeNode: TreeNode {
		internal readonly CoreObject Camera;
		internal readonly Settings CameraSettings;

		internal void UpdateToolTip() {
			// Only a positive Stream counts as used; otherwise the tooltip is cleared.
			if(CameraSettings.Used) {
				StringBuilder sb = new StringBuilder();
				sb.AppendLine(PropUtils.StreamSync[CameraSettings.Stream]);
				// Compress 0 shows the first table entry alone; any other value gets a label
				// prefix.
				sb.AppendLine((0==CameraSettings.Compress) ? PropUtils.CompressSync[0] : (Properties.Resources.CamsUICompress + ": " + PropUtils.CompressSync[CameraSettings.Compress]));
				if(null!=CameraSettings.Gate) {
					sb.AppendLine(CameraSettings.Gate.CoreName);
				}
				ToolTipText = sb.ToString();
			}
			else {
				ToolTipText = null;
			}
		}

		internal CameraTreeNode(CoreObject cam, Settings cameraSettings) : base(cam.CoreName, 1, 1) {
			this.Camera = cam;
			this.CameraSettings= cameraSettings;
			this.UpdateToolTip();
		}

		internal sealed class Settings {
			internal int Stream=0, Compress=0;
			internal CoreObject Gate=null;
			internal bool IsDefault {
				// Zero or negative values both count as default here.
				get { return (0>=this.Compress) && (0>=this.Stream) && (null==this.Gate); }
			}
			internal bool Used {
				get { return 0<this.Stream; }
			}
			internal void Reset() {
				this.Stream=0;
				this.Compress=0;
				this.Gate=null;
			}
		}
	}
}

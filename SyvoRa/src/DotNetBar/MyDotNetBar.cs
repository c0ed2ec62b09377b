using System.Windows.Forms;
using DotNetBar;
using SyvoRa;

namespace DotNetBar
{	
}

/*
 * Empty abstract base class whose only member is a protected parameterless constructor.
 */
namespace Garveria.Common
{
	abstract class SettingsBase
	{
		protected SettingsBase()
		{
		}
	}
}

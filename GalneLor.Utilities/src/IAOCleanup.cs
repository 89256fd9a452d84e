/*
 * Contract with one parameterless method, AOCleanup, which returns nothing.
 */
namespace GalneLor.Utilities
{
    public interface IAOCleanup
    {
		public void AOCleanup();		
    }
}

/*
 * Declares a contract whose only member is a parameterless ImportUsers method.
 */
namespace VelveTia.Schedule {
public interface IImportUsers {
	void ImportUsers();
}

}

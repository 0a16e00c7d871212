/*
 * Declares one parameterless, void ImportUsers method for implementers to provide.
 */
namespace VelveTia.Schedule {
public interface ILDAPImportUser {
	void ImportUsers();
}

}

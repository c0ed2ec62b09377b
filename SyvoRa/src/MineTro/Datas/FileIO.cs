/*
 * Enumerates result codes for saving and loading, with zero meaning success in each.
 */
namespace MineTro.Datas
{
	public enum NMFileIOSaveCode
	{
		SAVE_SUCCESSFUL,
		SAVE_COULDNT_CREATE_DICTIONARY,
		SAVE_COULDNT_CREATE_FILE,
		SAVE_FAILED_TO_WRITE_HEADER,
		SAVE_FAILED_TO_WRITE_DATA,
		SAVE_FAILED_TO_CLOSE_FILE
	};

	public enum NMFileIOLoadCode
	{
		LOAD_SUCCESSFUL,
		LOAD_COULDNT_READ_FILE,
		LOAD_FILE_WRONG_VERSION
	};
}

/*
 * The CSV tables of a scene (SM_StageSelect, SM_ChapterTitle, SM_Gallery). The names set in
 * CsvNameList are read by CsvData_Load from the language folder, then looked up by slot or by name
 * with CsvData_Get and let go with CsvData_DictionaryClear, as a popup's ExtendedPrefabScript does.
 */
public class CsvManager : ExtendedPrefabScript
{
}

/*
 * Base of PPKey, the table of saved-key names. It holds nothing of its own.
 */
public class PPkey_A
{
}

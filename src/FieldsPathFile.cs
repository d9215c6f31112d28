/*
 * Holds a path string and a name string as two public fields.
 */
using UnityEngine;

public class FieldsPathFile
{
    public string PathField;
    public string NameField;
}

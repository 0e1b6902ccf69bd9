/*
 * Category kinds for page models: None is the zero default, followed by Oil and Use.
 */
namespace SolsaNo.PageModels
{
    public enum CategoryType
    {
        None,
        Oil,
        Use
    }
}

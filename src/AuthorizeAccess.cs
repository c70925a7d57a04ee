/// <summary>
/// Attribute with no members; applying it only marks the target.
/// </summary>
public class AuthorizeAccess : System.Attribute {
}

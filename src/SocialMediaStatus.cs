/// <summary>
/// State of a social media button: Like opens the page, Claim pays the free coins, Liked is done.
/// </summary>
public enum SocialMediaStatus {
	Like,
	Claim,
	Liked
}

/// <summary>
/// The publisher a build is made for; GameParams.SetPubParams turns it into feature flags.
/// </summary>
public enum PubType
{
	GARVIVIO_QUATANEX,
	GARVIVIO_ANDROID,
	GARVIVIO_IOS,
	GARVIVIO_PREMIUM_ANDROID
}

/*
 * Stores each value as a string passed through Coder.Encoder and decodes and parses it on every
 * read, so reading throws if the decoded text isn't a number.
 */
using System;
public class Buff
{
	private String id;
	private String buffId;
	private String waveId;
	private String prob;



	public Buff()
	{
	}
	
	public int Id
	{
		get { return int.Parse(Coder.Decoder(this.id)); }
		set { this.id = Coder.Encoder(value+""); }
	}

	public int BuffId
	{
		get { return int.Parse(Coder.Decoder(this.buffId)); }
		set { this.buffId = Coder.Encoder(value+""); }
	}

	public int WaveId
	{
		get { return int.Parse(Coder.Decoder(this.waveId)); }
		set { this.waveId = Coder.Encoder(value+""); }
	}

	public float Prob
	{
		// The setter formats with the current culture and the getter parses with it too.
		get { return float.Parse(Coder.Decoder(this.prob)); }
		set { this.prob = Coder.Encoder(value+""); }
	}

}

/*
 * Stores a serializable spherical coordinate whose angles are fractions: Zenith 1 is a quarter
 * turn and Azimuth 1 a half turn, scaled by π/2 and π. Direction turns them into a unit vector
 * with y up and azimuth measured from +z toward +x, and Position scales that by Length.
 */
using UnityEngine;

[System.Serializable]
public struct SphericalVector {

	public float Length; 		// radius/length
	public float Zenith;		// z/inclination
	public float Azimuth;		// x/angle

	public SphericalVector(float azimuth, float zenith, float length) {
		this.Length = length;
		this.Zenith = zenith;
		this.Azimuth = azimuth;
		}

	public Vector3 Position { 

			get {
				return this.Length * Direction;
				}
		}

	public Vector3 Direction {

			get {

				Vector3 direction;

				// Example: Zenith 1 gives π/2, so the direction is straight up at (0, 1, 0), and
				// Azimuth 0.5 with Zenith 0 gives +x.
				float zenithRadian = this.Zenith * Mathf.PI * 0.5f;
                //y равняется синусу зенитного/инклинации
				direction.y = Mathf.Sin(zenithRadian);

                //на основе зенитного/инклинации вычисли окружность по косинусу
				float cosZenith = Mathf.Cos(zenithRadian);
				float aziumthRadian = this.Azimuth * Mathf.PI;

                direction.x = cosZenith * Mathf.Sin(aziumthRadian);
				//Z Equals круг умноженный на cosinus угла
                direction.z = cosZenith * Mathf.Cos(aziumthRadian);

				return direction;
				}
		}

	public override string ToString() {
		return string.Format("Azimuth {0:0.0000} : Zenith {1:0.0000} : Length {2:0.0000}]", this.Azimuth, this.Zenith, this.Length);
		}



}

/*
 * Converts between horizontal direction vectors and yaw angles in radians, where yaw 0 points
 * along +z and positive yaw turns toward +x. It keeps angles within [-π, π], shifts yaw by π
 * between the client and server conventions, and snaps yaw to eighths of a turn.
 */
using System;

using UnityEngine;

public sealed class MathLib{
    public static float GetYawFromDirection3D(Vector3 dir)
    {
        dir.y = 0f;
        dir.Normalize();
        float x = dir.x;
        float z = dir.z;
        float yaw = Mathf.Acos(z);
        // The sign comes from x, and x ≤ 0 counts as negative. So (-1,0,0) gives -π/2, and
        // (0,0,-1) gives -π rather than π.
        if (!(x > 0)) {
            return -yaw;
        }
        return yaw;
    }

    public static float GetServerYaw(float yaw)
    {
        yaw = yaw - Mathf.PI;
        return NormalizeYaw(yaw);
    }

    public static float GetClientYaw(float yaw)
    {
        yaw = yaw + Mathf.PI;
        return NormalizeYaw(yaw);
    }

    public static Vector3 GetDirection3DFromYaw(float yaw)
    {
        float x = Mathf.Sin(yaw);
        float z = Mathf.Cos(yaw);
        return new Vector3(x, 0f, z);
    }

    public static void GetDirection3DFromYaw(float yaw, ref Vector3 v)
    {
        float x = Mathf.Sin(yaw);
        float z = Mathf.Cos(yaw);
        v.Set(x, 0, z);
    }

    public static void NormalizeYaw(ref float yaw)
    {
        // The loops bring any finite angle into [-π, π]; for example 4 becomes 4 - 2π ≈ -2.28.
        while (yaw > Mathf.PI) {
            yaw = yaw - 2 * Mathf.PI;
        }

        while (yaw < -Mathf.PI) {
            yaw = yaw + 2 * Mathf.PI;
        }
    }

    public static float NormalizeYaw(float yaw)
    {
        while (yaw > Mathf.PI) {
            yaw = yaw - 2 * Mathf.PI;
        }

        while (yaw < -Mathf.PI) {
            yaw = yaw + 2 * Mathf.PI;
        }

        return yaw;
    }

    // 将yaw四舍五入取值
    public static float RoundYaw(float yaw)
    {
        // The table is built lazily on first use: eight angles from -π through 3π/4 in steps of
        // π/4.
        if (!yawRoundInit) {
            yawRoundInit = true;
            YAW_PER_ROUND = 2 * Mathf.PI / MAX_YAW_ROUND;
            for (int i = 0; i < MAX_YAW_ROUND; ++i)
                yawRounds[i] = -Mathf.PI + i * YAW_PER_ROUND;
        }

        for (int i = 0; i < MAX_YAW_ROUND; ++i) {
            // A yaw within π/8 of a table angle snaps to it: 0.3 gives 0, and 0.5 gives π/4.
            if (Mathf.Abs(yawRounds[i] - yaw) < YAW_PER_ROUND/2) {
                return yawRounds[i];
            }
        }

        // +π has no table entry, so values just below π snap here. Exact half-step ties and inputs
        // outside the range come back unchanged.
        if (Mathf.Abs(Mathf.PI - yaw) < YAW_PER_ROUND/2) {
            return Mathf.PI;
        }

        return yaw;
    }

    private static int MAX_YAW_ROUND = 8;
    private static float YAW_PER_ROUND = 0;
    private static float[] yawRounds = new float[MAX_YAW_ROUND];
    private static bool yawRoundInit = false;
}

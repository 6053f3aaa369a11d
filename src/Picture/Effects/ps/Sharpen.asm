; Sharpen: the pixel is pushed away from the average of its four neighbours:
; colour + 2 * (colour - average), kept between 0 and the alpha (premultiplied colours).
ps_2_0
def c0, 0.002, 0, 0, 0      ; horizontal step to a neighbour
def c1, 0, 0.002, 0, 0      ; vertical step to a neighbour
def c2, 0.25, 2, 0, 0       ; 1/4 for the average, strength of the push
dcl t0.xy
dcl_2d s0
texld r0, t0, s0            ; r0 = colour under the pixel
add r1.xy, t0, c0           ; right neighbour
add r2.xy, t0, -c0          ; left neighbour
add r3.xy, t0, c1           ; lower neighbour
add r4.xy, t0, -c1          ; upper neighbour
texld r1, r1, s0
texld r2, r2, s0
texld r3, r3, s0
texld r4, r4, s0
add r5, r1, r2
add r5, r5, r3
add r5, r5, r4
mul r5, r5, c2.x            ; r5 = average of the neighbours
sub r6, r0, r5              ; r6 = colour - average
mad r6, r6, c2.y, r0        ; r6 = colour + 2 * (colour - average)
max r6.xyz, r6, c2.z        ; not below black
min r6.xyz, r6, r0.w        ; not above the alpha
mov r6.w, r0.w              ; keep the alpha
mov oC0, r6
